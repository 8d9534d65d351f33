namespace IxriDor.LMS_Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LMS_Service.ILMSServices")]
    public interface ILMSServices {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentEnquiry", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentEnquiryResponse")]
        LMSSaveStatus SaveStudentEnquiry(string firstName, string lastName, string address, string phone, string mobile, string parentsName, string MotherName, string lastPercentage, string grade, string classStudying, string schoolName, string city, string state, int stream, int crsType, int crsName, string center, string enquiryType, System.DateTime enquiryDate, string enquiryStatus, int acstPercentage, int concOffered, string mktPerson, string addRemarks, string CenterId, string UserName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentEnquiry", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentEnquiryResponse")]
        System.Threading.Tasks.Task<LMSSaveStatus> SaveStudentEnquiryAsync(string firstName, string lastName, string address, string phone, string mobile, string parentsName, string MotherName, string lastPercentage, string grade, string classStudying, string schoolName, string city, string state, int stream, int crsType, int crsName, string center, string enquiryType, System.DateTime enquiryDate, string enquiryStatus, int acstPercentage, int concOffered, string mktPerson, string addRemarks, string CenterId, string UserName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/InsertStudentFollowUpDetails", ReplyAction="http://tempuri.org/ILMSServices/InsertStudentFollowUpDetailsResponse")]
        LMSSaveStatus InsertStudentFollowUpDetails(string USID, System.DateTime followUpDate, string currentUser);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/InsertStudentFollowUpDetails", ReplyAction="http://tempuri.org/ILMSServices/InsertStudentFollowUpDetailsResponse")]
        System.Threading.Tasks.Task<LMSSaveStatus> InsertStudentFollowUpDetailsAsync(string USID, System.DateTime followUpDate, string currentUser);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentNew", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentNewResponse")]
        string SaveStudentNew(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentNew", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentNewResponse")]
        System.Threading.Tasks.Task<string> SaveStudentNewAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentIconnectWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentIconnectWebsiteResponse")]
        string SaveStudentIconnectWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string Createdby, string UtmSource);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentIconnectWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentIconnectWebsiteResponse")]
        System.Threading.Tasks.Task<string> SaveStudentIconnectWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string Createdby, string UtmSource);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentWebsiteResponse")]
        string SaveStudentWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentWebsiteResponse")]
        System.Threading.Tasks.Task<string> SaveStudentWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentWebsiteUTM", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentWebsiteUTMResponse")]
        string SaveStudentWebsiteUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentWebsiteUTM", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentWebsiteUTMResponse")]
        System.Threading.Tasks.Task<string> SaveStudentWebsiteUTMAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteResponse")]
        string SaveStudentTransactionWebsite(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsite", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteResponse")]
        System.Threading.Tasks.Task<string> SaveStudentTransactionWebsiteAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteUTM", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteUTMResponse")]
        string SaveStudentTransactionWebsiteUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteUTM", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsiteUTMResponse")]
        System.Threading.Tasks.Task<string> SaveStudentTransactionWebsiteUTMAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsitePwd", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsitePwdResponse")]
        string SaveStudentTransactionWebsitePwd(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string Class, string DOE, string FatherName, string Address);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsitePwd", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentTransactionWebsitePwdResponse")]
        System.Threading.Tasks.Task<string> SaveStudentTransactionWebsitePwdAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName, string UtmSource, string Class, string DOE, string FatherName, string Address);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudent", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentResponse")]
        string SaveStudent(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudent", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentResponse")]
        System.Threading.Tasks.Task<string> SaveStudentAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentAnthe", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentAntheResponse")]
        string SaveStudentAnthe(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID, string ClassStudying);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveStudentAnthe", ReplyAction="http://tempuri.org/ILMSServices/SaveStudentAntheResponse")]
        System.Threading.Tasks.Task<string> SaveStudentAntheAsync(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StreamID, string CourseHeadTypeID, string CourseID, string CentreID, string ClassStudying);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentEnquiryList", ReplyAction="http://tempuri.org/ILMSServices/GetStudentEnquiryListResponse")]
        LMSSearchStudentListStatus GetStudentEnquiryList(string SearchValue, System.DateTime FrmDate, System.DateTime ToDate, string CenterId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentEnquiryList", ReplyAction="http://tempuri.org/ILMSServices/GetStudentEnquiryListResponse")]
        System.Threading.Tasks.Task<LMSSearchStudentListStatus> GetStudentEnquiryListAsync(string SearchValue, System.DateTime FrmDate, System.DateTime ToDate, string CenterId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentStatus", ReplyAction="http://tempuri.org/ILMSServices/GetStudentStatusResponse")]
        LMSStudentStatus GetStudentStatus(StudentDetailViewModel ob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentStatus", ReplyAction="http://tempuri.org/ILMSServices/GetStudentStatusResponse")]
        System.Threading.Tasks.Task<LMSStudentStatus> GetStudentStatusAsync(StudentDetailViewModel ob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransaction", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionResponse")]
        string SaveTransaction(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string TransactionDate, string CenterName, string CourseName, string Source, string InquiryStatus, string USID, string SDID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransaction", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionResponse")]
        System.Threading.Tasks.Task<string> SaveTransactionAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string TransactionDate, string CenterName, string CourseName, string Source, string InquiryStatus, string USID, string SDID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransactionNew", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionNewResponse")]
        string SaveTransactionNew(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string CenterName, string CourseName, string Source, string USID, string InquiryStatus, string SDID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransactionNew", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionNewResponse")]
        System.Threading.Tasks.Task<string> SaveTransactionNewAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string CenterName, string CourseName, string Source, string USID, string InquiryStatus, string SDID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransactionNewonline", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionNewonlineResponse")]
        string SaveTransactionNewonline(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string Source, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/SaveTransactionNewonline", ReplyAction="http://tempuri.org/ILMSServices/SaveTransactionNewonlineResponse")]
        System.Threading.Tasks.Task<string> SaveTransactionNewonlineAsync(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string Source, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentDetails", ReplyAction="http://tempuri.org/ILMSServices/GetStudentDetailsResponse")]
        StudentDetails GetStudentDetails(string RollNo, string Dob, string StudentEnrolledType);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentDetails", ReplyAction="http://tempuri.org/ILMSServices/GetStudentDetailsResponse")]
        System.Threading.Tasks.Task<StudentDetails> GetStudentDetailsAsync(string RollNo, string Dob, string StudentEnrolledType);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetAiatsData", ReplyAction="http://tempuri.org/ILMSServices/GetAiatsDataResponse")]
        AIATSData GetAiatsData(string USERID, string Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetAiatsData", ReplyAction="http://tempuri.org/ILMSServices/GetAiatsDataResponse")]
        System.Threading.Tasks.Task<AIATSData> GetAiatsDataAsync(string USERID, string Password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentResult", ReplyAction="http://tempuri.org/ILMSServices/GetStudentResultResponse")]
        Get_Result_Result GetStudentResult(string RollNo, System.DateTime dob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetStudentResult", ReplyAction="http://tempuri.org/ILMSServices/GetStudentResultResponse")]
        System.Threading.Tasks.Task<Get_Result_Result> GetStudentResultAsync(string RollNo, System.DateTime dob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetAnytseResult", ReplyAction="http://tempuri.org/ILMSServices/GetAnytseResultResponse")]
        Get_Anytse_Result_Result GetAnytseResult(string RollNo, System.DateTime dob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetAnytseResult", ReplyAction="http://tempuri.org/ILMSServices/GetAnytseResultResponse")]
        System.Threading.Tasks.Task<Get_Anytse_Result_Result> GetAnytseResultAsync(string RollNo, System.DateTime dob);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Validate", ReplyAction="http://tempuri.org/ILMSServices/ValidateResponse")]
        Result Validate(UserDetail user);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Validate", ReplyAction="http://tempuri.org/ILMSServices/ValidateResponse")]
        System.Threading.Tasks.Task<Result> ValidateAsync(UserDetail user);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/State", ReplyAction="http://tempuri.org/ILMSServices/StateResponse")]
        model[] State();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/State", ReplyAction="http://tempuri.org/ILMSServices/StateResponse")]
        System.Threading.Tasks.Task<model[]> StateAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/City", ReplyAction="http://tempuri.org/ILMSServices/CityResponse")]
        model[] City(string stateCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/City", ReplyAction="http://tempuri.org/ILMSServices/CityResponse")]
        System.Threading.Tasks.Task<model[]> CityAsync(string stateCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Stream", ReplyAction="http://tempuri.org/ILMSServices/StreamResponse")]
        model[] Stream();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Stream", ReplyAction="http://tempuri.org/ILMSServices/StreamResponse")]
        System.Threading.Tasks.Task<model[]> StreamAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Class", ReplyAction="http://tempuri.org/ILMSServices/ClassResponse")]
        model[] Class(string StreamId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/Class", ReplyAction="http://tempuri.org/ILMSServices/ClassResponse")]
        System.Threading.Tasks.Task<model[]> ClassAsync(string StreamId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateStudentAnthe", ReplyAction="http://tempuri.org/ILMSServices/UpdateStudentAntheResponse")]
        string UpdateStudentAnthe(Student std);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateStudentAnthe", ReplyAction="http://tempuri.org/ILMSServices/UpdateStudentAntheResponse")]
        System.Threading.Tasks.Task<string> UpdateStudentAntheAsync(Student std);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetEncpt", ReplyAction="http://tempuri.org/ILMSServices/GetEncptResponse")]
        string GetEncpt(string data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetEncpt", ReplyAction="http://tempuri.org/ILMSServices/GetEncptResponse")]
        System.Threading.Tasks.Task<string> GetEncptAsync(string data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetDEncpt", ReplyAction="http://tempuri.org/ILMSServices/GetDEncptResponse")]
        string GetDEncpt(string data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetDEncpt", ReplyAction="http://tempuri.org/ILMSServices/GetDEncptResponse")]
        System.Threading.Tasks.Task<string> GetDEncptAsync(string data);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateTransStatus", ReplyAction="http://tempuri.org/ILMSServices/UpdateTransStatusResponse")]
        string UpdateTransStatus(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateTransStatus", ReplyAction="http://tempuri.org/ILMSServices/UpdateTransStatusResponse")]
        System.Threading.Tasks.Task<string> UpdateTransStatusAsync(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPSID", ReplyAction="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPSIDResponse")]
        string UpdateOnlineVoucheridwithPSID(string Vocuherid, string PSID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPSID", ReplyAction="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPSIDResponse")]
        System.Threading.Tasks.Task<string> UpdateOnlineVoucheridwithPSIDAsync(string Vocuherid, string PSID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPaymentStatus", ReplyAction="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPaymentStatusResponse")]
        string UpdateOnlineVoucheridwithPaymentStatus(string VoucherID, string PaymentStatus, string LastPaymentStatus);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPaymentStatus", ReplyAction="http://tempuri.org/ILMSServices/UpdateOnlineVoucheridwithPaymentStatusResponse")]
        System.Threading.Tasks.Task<string> UpdateOnlineVoucheridwithPaymentStatusAsync(string VoucherID, string PaymentStatus, string LastPaymentStatus);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/VoucherValidate", ReplyAction="http://tempuri.org/ILMSServices/VoucherValidateResponse")]
        VoucherResult VoucherValidate(string voucherid, string email);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/VoucherValidate", ReplyAction="http://tempuri.org/ILMSServices/VoucherValidateResponse")]
        System.Threading.Tasks.Task<VoucherResult> VoucherValidateAsync(string voucherid, string email);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetTicketCategoryAnthe", ReplyAction="http://tempuri.org/ILMSServices/GetTicketCategoryAntheResponse")]
        TicketCategoryId[] GetTicketCategoryAnthe();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetTicketCategoryAnthe", ReplyAction="http://tempuri.org/ILMSServices/GetTicketCategoryAntheResponse")]
        System.Threading.Tasks.Task<TicketCategoryId[]> GetTicketCategoryAntheAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/CreateNewTicketAnthe", ReplyAction="http://tempuri.org/ILMSServices/CreateNewTicketAntheResponse")]
        int CreateNewTicketAnthe(string voucherId, string emailId, string message, string categoryId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/CreateNewTicketAnthe", ReplyAction="http://tempuri.org/ILMSServices/CreateNewTicketAntheResponse")]
        System.Threading.Tasks.Task<int> CreateNewTicketAntheAsync(string voucherId, string emailId, string message, string categoryId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetoutstandingfromERP", ReplyAction="http://tempuri.org/ILMSServices/GetoutstandingfromERPResponse")]
        string GetoutstandingfromERP(string PSID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetoutstandingfromERP", ReplyAction="http://tempuri.org/ILMSServices/GetoutstandingfromERPResponse")]
        System.Threading.Tasks.Task<string> GetoutstandingfromERPAsync(string PSID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetoutstandingfromFMS", ReplyAction="http://tempuri.org/ILMSServices/GetoutstandingfromFMSResponse")]
        string GetoutstandingfromFMS(string PSID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILMSServices/GetoutstandingfromFMS", ReplyAction="http://tempuri.org/ILMSServices/GetoutstandingfromFMSResponse")]
        System.Threading.Tasks.Task<string> GetoutstandingfromFMSAsync(string PSID);
    }
}
