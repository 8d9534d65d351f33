#pragma warning disable 1591

namespace IxriDor.LMS_Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LMSServicesClient : System.ServiceModel.ClientBase<ILMSServices>, ILMSServices {
        
        public LMSServicesClient() {
        }
        
        public LMSServicesClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LMSServicesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LMSServicesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LMSServicesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LMSSaveStatus SaveStudentEnquiry(string firstName, string lastName, string address, string phone, string mobile, string parentsName, string MotherName, string lastPercentage, string grade, string classStudying, string schoolName, string city, string state, int stream, int crsType, int crsName, string center, string enquiryType, System.DateTime enquiryDate, string enquiryStatus, int acstPercentage, int concOffered, string mktPerson, string addRemarks, string CenterId, string UserName) {
            return base.Channel.SaveStudentEnquiry(firstName, lastName, address, phone, mobile, parentsName, MotherName, lastPercentage, grade, classStudying, schoolName, city, state, stream, crsType, crsName, center, enquiryType, enquiryDate, enquiryStatus, acstPercentage, concOffered, mktPerson, addRemarks, CenterId, UserName);
        }
        
        public System.Threading.Tasks.Task<LMSSaveStatus> SaveStudentEnquiryAsync(string firstName, string lastName, string address, string phone, string mobile, string parentsName, string MotherName, string lastPercentage, string grade, string classStudying, string schoolName, string city, string state, int stream, int crsType, int crsName, string center, string enquiryType, System.DateTime enquiryDate, string enquiryStatus, int acstPercentage, int concOffered, string mktPerson, string addRemarks, string CenterId, string UserName) {
            return base.Channel.SaveStudentEnquiryAsync(firstName, lastName, address, phone, mobile, parentsName, MotherName, lastPercentage, grade, classStudying, schoolName, city, state, stream, crsType, crsName, center, enquiryType, enquiryDate, enquiryStatus, acstPercentage, concOffered, mktPerson, addRemarks, CenterId, UserName);
        }
        
        public LMSSaveStatus InsertStudentFollowUpDetails(string USID, System.DateTime followUpDate, string currentUser) {
            return base.Channel.InsertStudentFollowUpDetails(USID, followUpDate, currentUser);
        }
        
        public System.Threading.Tasks.Task<LMSSaveStatus> InsertStudentFollowUpDetailsAsync(string USID, System.DateTime followUpDate, string currentUser) {
            return base.Channel.InsertStudentFollowUpDetailsAsync(USID, followUpDate, currentUser);
        }
        
        public string SaveStudentNew(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks) {
            return base.Channel.SaveStudentNew(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentNewAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks) {
            return base.Channel.SaveStudentNewAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks);
        }
        
        public string SaveStudentIconnectWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string Createdby, string UtmSource) {
            return base.Channel.SaveStudentIconnectWebsite(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, Createdby, UtmSource);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentIconnectWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string Createdby, string UtmSource) {
            return base.Channel.SaveStudentIconnectWebsiteAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, Createdby, UtmSource);
        }
        
        public string SaveStudentWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks) {
            return base.Channel.SaveStudentWebsite(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks) {
            return base.Channel.SaveStudentWebsiteAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks);
        }
        
        public string SaveStudentWebsiteUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid) {
            return base.Channel.SaveStudentWebsiteUTM(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, UtmSource, UtmId, UtmCampaign, UtmMedium, Gclid);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentWebsiteUTMAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid) {
            return base.Channel.SaveStudentWebsiteUTMAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, UtmSource, UtmId, UtmCampaign, UtmMedium, Gclid);
        }
        
        public string SaveStudentTransactionWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName) {
            return base.Channel.SaveStudentTransactionWebsite(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentTransactionWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName) {
            return base.Channel.SaveStudentTransactionWebsiteAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName);
        }
        
        public string SaveStudentTransactionWebsiteUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid) {
            return base.Channel.SaveStudentTransactionWebsiteUTM(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, USId, SDId, UtmId, UtmCampaign, UtmMedium, Gclid);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentTransactionWebsiteUTMAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid) {
            return base.Channel.SaveStudentTransactionWebsiteUTMAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, USId, SDId, UtmId, UtmCampaign, UtmMedium, Gclid);
        }
        
        public string SaveStudentTransactionWebsitePwd(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string Class, string DOE, string FatherName, string Address) {
            return base.Channel.SaveStudentTransactionWebsitePwd(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, Class, DOE, FatherName, Address);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentTransactionWebsitePwdAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string Class, string DOE, string FatherName, string Address) {
            return base.Channel.SaveStudentTransactionWebsitePwdAsync(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, Class, DOE, FatherName, Address);
        }
        
        public string SaveStudent(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID) {
            return base.Channel.SaveStudent(FirstName, LastName, Mobile, Email, City, State, Source, StreamID, CourseHeadTypeID, CourseID, CentreID);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID) {
            return base.Channel.SaveStudentAsync(FirstName, LastName, Mobile, Email, City, State, Source, StreamID, CourseHeadTypeID, CourseID, CentreID);
        }
        
        public string SaveStudentAnthe(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID, string ClassStudying) {
            return base.Channel.SaveStudentAnthe(FirstName, LastName, Mobile, Email, City, State, Source, StreamID, CourseHeadTypeID, CourseID, CentreID, ClassStudying);
        }
        
        public System.Threading.Tasks.Task<string> SaveStudentAntheAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID, string ClassStudying) {
            return base.Channel.SaveStudentAntheAsync(FirstName, LastName, Mobile, Email, City, State, Source, StreamID, CourseHeadTypeID, CourseID, CentreID, ClassStudying);
        }
        
        public LMSSearchStudentListStatus GetStudentEnquiryList(string SearchValue, System.DateTime FrmDate, System.DateTime ToDate, string CenterId) {
            return base.Channel.GetStudentEnquiryList(SearchValue, FrmDate, ToDate, CenterId);
        }
        
        public System.Threading.Tasks.Task<LMSSearchStudentListStatus> GetStudentEnquiryListAsync(string SearchValue, System.DateTime FrmDate, System.DateTime ToDate, string CenterId) {
            return base.Channel.GetStudentEnquiryListAsync(SearchValue, FrmDate, ToDate, CenterId);
        }
        
        public LMSStudentStatus GetStudentStatus(StudentDetailViewModel ob) {
            return base.Channel.GetStudentStatus(ob);
        }
        
        public System.Threading.Tasks.Task<LMSStudentStatus> GetStudentStatusAsync(StudentDetailViewModel ob) {
            return base.Channel.GetStudentStatusAsync(ob);
        }
        
        public string SaveTransaction(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string TransactionDate, string CenterName, string CourseName, string Source, string InquiryStatus, string USID, string SDID) {
            return base.Channel.SaveTransaction(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, TransactionId, TransactionDate, CenterName, CourseName, Source, InquiryStatus, USID, SDID);
        }
        
        public System.Threading.Tasks.Task<string> SaveTransactionAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string TransactionDate, string CenterName, string CourseName, string Source, string InquiryStatus, string USID, string SDID) {
            return base.Channel.SaveTransactionAsync(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, TransactionId, TransactionDate, CenterName, CourseName, Source, InquiryStatus, USID, SDID);
        }
        
        public string SaveTransactionNew(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string CenterName, string CourseName, string Source, string USID, string InquiryStatus, string SDID) {
            return base.Channel.SaveTransactionNew(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, TransactionId, CenterName, CourseName, Source, USID, InquiryStatus, SDID);
        }
        
        public System.Threading.Tasks.Task<string> SaveTransactionNewAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string CenterName, string CourseName, string Source, string USID, string InquiryStatus, string SDID) {
            return base.Channel.SaveTransactionNewAsync(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, TransactionId, CenterName, CourseName, Source, USID, InquiryStatus, SDID);
        }
        
        public string SaveTransactionNewonline(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string Source, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM) {
            return base.Channel.SaveTransactionNewonline(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, Source, regno, usid, Installment_Detail, PSEMPID, STRM);
        }
        
        public System.Threading.Tasks.Task<string> SaveTransactionNewonlineAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string Source, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM) {
            return base.Channel.SaveTransactionNewonlineAsync(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, Source, regno, usid, Installment_Detail, PSEMPID, STRM);
        }
        
        public StudentDetails GetStudentDetails(string RollNo, string Dob, string StudentEnrolledType) {
            return base.Channel.GetStudentDetails(RollNo, Dob, StudentEnrolledType);
        }
        
        public System.Threading.Tasks.Task<StudentDetails> GetStudentDetailsAsync(string RollNo, string Dob, string StudentEnrolledType) {
            return base.Channel.GetStudentDetailsAsync(RollNo, Dob, StudentEnrolledType);
        }
        
        public AIATSData GetAiatsData(string USERID, string Password) {
            return base.Channel.GetAiatsData(USERID, Password);
        }
        
        public System.Threading.Tasks.Task<AIATSData> GetAiatsDataAsync(string USERID, string Password) {
            return base.Channel.GetAiatsDataAsync(USERID, Password);
        }
        
        public Get_Result_Result GetStudentResult(string RollNo, System.DateTime dob) {
            return base.Channel.GetStudentResult(RollNo, dob);
        }
        
        public System.Threading.Tasks.Task<Get_Result_Result> GetStudentResultAsync(string RollNo, System.DateTime dob) {
            return base.Channel.GetStudentResultAsync(RollNo, dob);
        }
        
        public Get_Anytse_Result_Result GetAnytseResult(string RollNo, System.DateTime dob) {
            return base.Channel.GetAnytseResult(RollNo, dob);
        }
        
        public System.Threading.Tasks.Task<Get_Anytse_Result_Result> GetAnytseResultAsync(string RollNo, System.DateTime dob) {
            return base.Channel.GetAnytseResultAsync(RollNo, dob);
        }
        
        public Result Validate(UserDetail user) {
            return base.Channel.Validate(user);
        }
        
        public System.Threading.Tasks.Task<Result> ValidateAsync(UserDetail user) {
            return base.Channel.ValidateAsync(user);
        }
        
        public model[] State() {
            return base.Channel.State();
        }
        
        public System.Threading.Tasks.Task<model[]> StateAsync() {
            return base.Channel.StateAsync();
        }
        
        public model[] City(string stateCode) {
            return base.Channel.City(stateCode);
        }
        
        public System.Threading.Tasks.Task<model[]> CityAsync(string stateCode) {
            return base.Channel.CityAsync(stateCode);
        }
        
        public model[] Stream() {
            return base.Channel.Stream();
        }
        
        public System.Threading.Tasks.Task<model[]> StreamAsync() {
            return base.Channel.StreamAsync();
        }
        
        public model[] Class(string StreamId) {
            return base.Channel.Class(StreamId);
        }
        
        public System.Threading.Tasks.Task<model[]> ClassAsync(string StreamId) {
            return base.Channel.ClassAsync(StreamId);
        }
        
        public string UpdateStudentAnthe(Student std) {
            return base.Channel.UpdateStudentAnthe(std);
        }
        
        public System.Threading.Tasks.Task<string> UpdateStudentAntheAsync(Student std) {
            return base.Channel.UpdateStudentAntheAsync(std);
        }
        
        public string GetEncpt(string data) {
            return base.Channel.GetEncpt(data);
        }
        
        public System.Threading.Tasks.Task<string> GetEncptAsync(string data) {
            return base.Channel.GetEncptAsync(data);
        }
        
        public string GetDEncpt(string data) {
            return base.Channel.GetDEncpt(data);
        }
        
        public System.Threading.Tasks.Task<string> GetDEncptAsync(string data) {
            return base.Channel.GetDEncptAsync(data);
        }
        
        public string UpdateTransStatus(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource) {
            return base.Channel.UpdateTransStatus(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource);
        }
        
        public System.Threading.Tasks.Task<string> UpdateTransStatusAsync(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource) {
            return base.Channel.UpdateTransStatusAsync(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource);
        }
        
        public string UpdateOnlineVoucheridwithPSID(string Vocuherid, string PSID) {
            return base.Channel.UpdateOnlineVoucheridwithPSID(Vocuherid, PSID);
        }
        
        public System.Threading.Tasks.Task<string> UpdateOnlineVoucheridwithPSIDAsync(string Vocuherid, string PSID) {
            return base.Channel.UpdateOnlineVoucheridwithPSIDAsync(Vocuherid, PSID);
        }
        
        public string UpdateOnlineVoucheridwithPaymentStatus(string VoucherID, string PaymentStatus, string LastPaymentStatus) {
            return base.Channel.UpdateOnlineVoucheridwithPaymentStatus(VoucherID, PaymentStatus, LastPaymentStatus);
        }
        
        public System.Threading.Tasks.Task<string> UpdateOnlineVoucheridwithPaymentStatusAsync(string VoucherID, string PaymentStatus, string LastPaymentStatus) {
            return base.Channel.UpdateOnlineVoucheridwithPaymentStatusAsync(VoucherID, PaymentStatus, LastPaymentStatus);
        }
        
        public VoucherResult VoucherValidate(string voucherid, string email) {
            return base.Channel.VoucherValidate(voucherid, email);
        }
        
        public System.Threading.Tasks.Task<VoucherResult> VoucherValidateAsync(string voucherid, string email) {
            return base.Channel.VoucherValidateAsync(voucherid, email);
        }
        
        public TicketCategoryId[] GetTicketCategoryAnthe() {
            return base.Channel.GetTicketCategoryAnthe();
        }
        
        public System.Threading.Tasks.Task<TicketCategoryId[]> GetTicketCategoryAntheAsync() {
            return base.Channel.GetTicketCategoryAntheAsync();
        }
        
        public int CreateNewTicketAnthe(string voucherId, string emailId, string message, string categoryId) {
            return base.Channel.CreateNewTicketAnthe(voucherId, emailId, message, categoryId);
        }
        
        public System.Threading.Tasks.Task<int> CreateNewTicketAntheAsync(string voucherId, string emailId, string message, string categoryId) {
            return base.Channel.CreateNewTicketAntheAsync(voucherId, emailId, message, categoryId);
        }
        
        public string GetoutstandingfromERP(string PSID) {
            return base.Channel.GetoutstandingfromERP(PSID);
        }
        
        public System.Threading.Tasks.Task<string> GetoutstandingfromERPAsync(string PSID) {
            return base.Channel.GetoutstandingfromERPAsync(PSID);
        }
        
        public string GetoutstandingfromFMS(string PSID) {
            return base.Channel.GetoutstandingfromFMS(PSID);
        }
        
        public System.Threading.Tasks.Task<string> GetoutstandingfromFMSAsync(string PSID) {
            return base.Channel.GetoutstandingfromFMSAsync(PSID);
        }
    }
}
#pragma warning restore 1591
