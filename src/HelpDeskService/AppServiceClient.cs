#pragma warning disable 1591

namespace IxriDor.HelpDeskService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AppServiceClient : System.ServiceModel.ClientBase<IAppService>, IAppService {
        
        public AppServiceClient() {
        }
        
        public AppServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AppServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int Validate(string UserId, string PassWord) {
            return base.Channel.Validate(UserId, PassWord);
        }
        
        public System.Threading.Tasks.Task<int> ValidateAsync(string UserId, string PassWord) {
            return base.Channel.ValidateAsync(UserId, PassWord);
        }
        
        public FeeReceiptVm[] SaveProvisional(string crsCode, string Name, string MobileNo, string State, string City, string Stream, string Email, string PayMode, string PayModeNo, string PayModeDate, string BankName, decimal Amount, string PSID, string USID, string CreatedBy, string Address, bool FOC, string RefBookNo, string RefReceiptNo, string PaymentDetail) {
            return base.Channel.SaveProvisional(crsCode, Name, MobileNo, State, City, Stream, Email, PayMode, PayModeNo, PayModeDate, BankName, Amount, PSID, USID, CreatedBy, Address, FOC, RefBookNo, RefReceiptNo, PaymentDetail);
        }
        
        public System.Threading.Tasks.Task<FeeReceiptVm[]> SaveProvisionalAsync(string crsCode, string Name, string MobileNo, string State, string City, string Stream, string Email, string PayMode, string PayModeNo, string PayModeDate, string BankName, decimal Amount, string PSID, string USID, string CreatedBy, string Address, bool FOC, string RefBookNo, string RefReceiptNo, string PaymentDetail) {
            return base.Channel.SaveProvisionalAsync(crsCode, Name, MobileNo, State, City, Stream, Email, PayMode, PayModeNo, PayModeDate, BankName, Amount, PSID, USID, CreatedBy, Address, FOC, RefBookNo, RefReceiptNo, PaymentDetail);
        }
        
        public string UpdateDepositDate(PmrNumbers obj) {
            return base.Channel.UpdateDepositDate(obj);
        }
        
        public System.Threading.Tasks.Task<string> UpdateDepositDateAsync(PmrNumbers obj) {
            return base.Channel.UpdateDepositDateAsync(obj);
        }
        
        public CrsFeeDetails GetCourseFeeDetails(string crsCode) {
            return base.Channel.GetCourseFeeDetails(crsCode);
        }
        
        public System.Threading.Tasks.Task<CrsFeeDetails> GetCourseFeeDetailsAsync(string crsCode) {
            return base.Channel.GetCourseFeeDetailsAsync(crsCode);
        }
        
        public StudentDetailDC[] SearchBy(string SearchType, string Value) {
            return base.Channel.SearchBy(SearchType, Value);
        }
        
        public System.Threading.Tasks.Task<StudentDetailDC[]> SearchByAsync(string SearchType, string Value) {
            return base.Channel.SearchByAsync(SearchType, Value);
        }
        
        public ComboBoxViewModel[] GetCourseByStream(int StreamId, string StreamName) {
            return base.Channel.GetCourseByStream(StreamId, StreamName);
        }
        
        public System.Threading.Tasks.Task<ComboBoxViewModel[]> GetCourseByStreamAsync(int StreamId, string StreamName) {
            return base.Channel.GetCourseByStreamAsync(StreamId, StreamName);
        }
        
        public CrsMasterViewModel[] GetAllActiveCourse(string UserID) {
            return base.Channel.GetAllActiveCourse(UserID);
        }
        
        public System.Threading.Tasks.Task<CrsMasterViewModel[]> GetAllActiveCourseAsync(string UserID) {
            return base.Channel.GetAllActiveCourseAsync(UserID);
        }
        
        public DepositViewModel[] GetProvisionalDetailsForDeposit(string UserID, string FromDate, string ToDate) {
            return base.Channel.GetProvisionalDetailsForDeposit(UserID, FromDate, ToDate);
        }
        
        public System.Threading.Tasks.Task<DepositViewModel[]> GetProvisionalDetailsForDepositAsync(string UserID, string FromDate, string ToDate) {
            return base.Channel.GetProvisionalDetailsForDepositAsync(UserID, FromDate, ToDate);
        }
        
        public StreamViewModel[] GetAllStreams() {
            return base.Channel.GetAllStreams();
        }
        
        public System.Threading.Tasks.Task<StreamViewModel[]> GetAllStreamsAsync() {
            return base.Channel.GetAllStreamsAsync();
        }
        
        public PayModeTypesViewModel[] GetAllPayModeTypes() {
            return base.Channel.GetAllPayModeTypes();
        }
        
        public System.Threading.Tasks.Task<PayModeTypesViewModel[]> GetAllPayModeTypesAsync() {
            return base.Channel.GetAllPayModeTypesAsync();
        }
        
        public string SaveProvisionalDeposit(string UserID, string IDs, string DepositedDate, string DepositNo) {
            return base.Channel.SaveProvisionalDeposit(UserID, IDs, DepositedDate, DepositNo);
        }
        
        public System.Threading.Tasks.Task<string> SaveProvisionalDepositAsync(string UserID, string IDs, string DepositedDate, string DepositNo) {
            return base.Channel.SaveProvisionalDepositAsync(UserID, IDs, DepositedDate, DepositNo);
        }
        
        public SummaryOfTodayViewModel GetSummaryOfDay(string UserID) {
            return base.Channel.GetSummaryOfDay(UserID);
        }
        
        public System.Threading.Tasks.Task<SummaryOfTodayViewModel> GetSummaryOfDayAsync(string UserID) {
            return base.Channel.GetSummaryOfDayAsync(UserID);
        }
        
        public NotificationViewModel[] GetAllNotification(int LastNotificationId) {
            return base.Channel.GetAllNotification(LastNotificationId);
        }
        
        public System.Threading.Tasks.Task<NotificationViewModel[]> GetAllNotificationAsync(int LastNotificationId) {
            return base.Channel.GetAllNotificationAsync(LastNotificationId);
        }
        
        public USP_DisplayCircularDetails_APP_Result[] GetCircular(int TicketId, string UserId, string fromDate, string toDate) {
            return base.Channel.GetCircular(TicketId, UserId, fromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<USP_DisplayCircularDetails_APP_Result[]> GetCircularAsync(int TicketId, string UserId, string fromDate, string toDate) {
            return base.Channel.GetCircularAsync(TicketId, UserId, fromDate, toDate);
        }
        
        public CircularViewmodel[] GetCircularByTicketId(long TicketId) {
            return base.Channel.GetCircularByTicketId(TicketId);
        }
        
        public System.Threading.Tasks.Task<CircularViewmodel[]> GetCircularByTicketIdAsync(long TicketId) {
            return base.Channel.GetCircularByTicketIdAsync(TicketId);
        }
        
        public AppMenusViewModel[] GetAppMenus(string UserId) {
            return base.Channel.GetAppMenus(UserId);
        }
        
        public System.Threading.Tasks.Task<AppMenusViewModel[]> GetAppMenusAsync(string UserId) {
            return base.Channel.GetAppMenusAsync(UserId);
        }
        
        public TicketStatusViewModel[] GetAllTicketStatus() {
            return base.Channel.GetAllTicketStatus();
        }
        
        public System.Threading.Tasks.Task<TicketStatusViewModel[]> GetAllTicketStatusAsync() {
            return base.Channel.GetAllTicketStatusAsync();
        }
        
        public UserCentersViewModel[] GetALLUserCenters(string UserId) {
            return base.Channel.GetALLUserCenters(UserId);
        }
        
        public System.Threading.Tasks.Task<UserCentersViewModel[]> GetALLUserCentersAsync(string UserId) {
            return base.Channel.GetALLUserCentersAsync(UserId);
        }
        
        public TicketsList[] GetTicketList(string appId, string fromDate, string toDate, int status, string centerId, string userId) {
            return base.Channel.GetTicketList(appId, fromDate, toDate, status, centerId, userId);
        }
        
        public System.Threading.Tasks.Task<TicketsList[]> GetTicketListAsync(string appId, string fromDate, string toDate, int status, string centerId, string userId) {
            return base.Channel.GetTicketListAsync(appId, fromDate, toDate, status, centerId, userId);
        }
        
        public TickectAppDetails[] GetTicketAppDetails(string UserId) {
            return base.Channel.GetTicketAppDetails(UserId);
        }
        
        public System.Threading.Tasks.Task<TickectAppDetails[]> GetTicketAppDetailsAsync(string UserId) {
            return base.Channel.GetTicketAppDetailsAsync(UserId);
        }
        
        public StudentSummary[] GetStudentBySearch(string SearchText, string SearchType) {
            return base.Channel.GetStudentBySearch(SearchText, SearchType);
        }
        
        public System.Threading.Tasks.Task<StudentSummary[]> GetStudentBySearchAsync(string SearchText, string SearchType) {
            return base.Channel.GetStudentBySearchAsync(SearchText, SearchType);
        }
        
        public StudentSummary[] GetStudentBySearchApp(string SearchText, string SearchType) {
            return base.Channel.GetStudentBySearchApp(SearchText, SearchType);
        }
        
        public System.Threading.Tasks.Task<StudentSummary[]> GetStudentBySearchAppAsync(string SearchText, string SearchType) {
            return base.Channel.GetStudentBySearchAppAsync(SearchText, SearchType);
        }
        
        public ComboBoxViewModel[] GetSearchOption(string SoFor) {
            return base.Channel.GetSearchOption(SoFor);
        }
        
        public System.Threading.Tasks.Task<ComboBoxViewModel[]> GetSearchOptionAsync(string SoFor) {
            return base.Channel.GetSearchOptionAsync(SoFor);
        }
        
        public string ApproveDisapproveWithComment(string TicketId, string type, string Comment, string UserId, int issuetype) {
            return base.Channel.ApproveDisapproveWithComment(TicketId, type, Comment, UserId, issuetype);
        }
        
        public System.Threading.Tasks.Task<string> ApproveDisapproveWithCommentAsync(string TicketId, string type, string Comment, string UserId, int issuetype) {
            return base.Channel.ApproveDisapproveWithCommentAsync(TicketId, type, Comment, UserId, issuetype);
        }
        
        public AppUpdatesVm[] GetAppUpdates() {
            return base.Channel.GetAppUpdates();
        }
        
        public System.Threading.Tasks.Task<AppUpdatesVm[]> GetAppUpdatesAsync() {
            return base.Channel.GetAppUpdatesAsync();
        }
        
        public DepositViewModel[] GetAllProvisionals(string UserID, string Type, string FromDate, string ToDate) {
            return base.Channel.GetAllProvisionals(UserID, Type, FromDate, ToDate);
        }
        
        public System.Threading.Tasks.Task<DepositViewModel[]> GetAllProvisionalsAsync(string UserID, string Type, string FromDate, string ToDate) {
            return base.Channel.GetAllProvisionalsAsync(UserID, Type, FromDate, ToDate);
        }
        
        public DepositEvalViewModel[] GetDepositedEval(string UserID, string FromDate, string ToDate) {
            return base.Channel.GetDepositedEval(UserID, FromDate, ToDate);
        }
        
        public System.Threading.Tasks.Task<DepositEvalViewModel[]> GetDepositedEvalAsync(string UserID, string FromDate, string ToDate) {
            return base.Channel.GetDepositedEvalAsync(UserID, FromDate, ToDate);
        }
        
        public string UploadDepositedAttachment(string ID, string UserID, string sFileData) {
            return base.Channel.UploadDepositedAttachment(ID, UserID, sFileData);
        }
        
        public System.Threading.Tasks.Task<string> UploadDepositedAttachmentAsync(string ID, string UserID, string sFileData) {
            return base.Channel.UploadDepositedAttachmentAsync(ID, UserID, sFileData);
        }
        
        public string GetDepositedAttachment(string ID, string UserID, string FileName) {
            return base.Channel.GetDepositedAttachment(ID, UserID, FileName);
        }
        
        public System.Threading.Tasks.Task<string> GetDepositedAttachmentAsync(string ID, string UserID, string FileName) {
            return base.Channel.GetDepositedAttachmentAsync(ID, UserID, FileName);
        }
        
        public CrsAllCrsDetailVM[] GetAllCrsDetail(string UserID) {
            return base.Channel.GetAllCrsDetail(UserID);
        }
        
        public System.Threading.Tasks.Task<CrsAllCrsDetailVM[]> GetAllCrsDetailAsync(string UserID) {
            return base.Channel.GetAllCrsDetailAsync(UserID);
        }
        
        public string GetLumpSumDiscountPercent() {
            return base.Channel.GetLumpSumDiscountPercent();
        }
        
        public System.Threading.Tasks.Task<string> GetLumpSumDiscountPercentAsync() {
            return base.Channel.GetLumpSumDiscountPercentAsync();
        }
        
        public StdRecptSummaryVM[] GetStdRecptSummary(string RegRecptMobOtherNo, string StdName, string CenterId, string SearchType) {
            return base.Channel.GetStdRecptSummary(RegRecptMobOtherNo, StdName, CenterId, SearchType);
        }
        
        public System.Threading.Tasks.Task<StdRecptSummaryVM[]> GetStdRecptSummaryAsync(string RegRecptMobOtherNo, string StdName, string CenterId, string SearchType) {
            return base.Channel.GetStdRecptSummaryAsync(RegRecptMobOtherNo, StdName, CenterId, SearchType);
        }
        
        public UserCentersViewModel[] GetAllCenters() {
            return base.Channel.GetAllCenters();
        }
        
        public System.Threading.Tasks.Task<UserCentersViewModel[]> GetAllCentersAsync() {
            return base.Channel.GetAllCentersAsync();
        }
        
        public CalritroTicketDetails[] GetTicketDetailsforAAkashlive(string Ticket, string mobile, string email) {
            return base.Channel.GetTicketDetailsforAAkashlive(Ticket, mobile, email);
        }
        
        public System.Threading.Tasks.Task<CalritroTicketDetails[]> GetTicketDetailsforAAkashliveAsync(string Ticket, string mobile, string email) {
            return base.Channel.GetTicketDetailsforAAkashliveAsync(Ticket, mobile, email);
        }
        
        public string SaveTicket(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string port, int i) {
            return base.Channel.SaveTicket(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, port, i);
        }
        
        public System.Threading.Tasks.Task<string> SaveTicketAsync(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string port, int i) {
            return base.Channel.SaveTicketAsync(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, port, i);
        }
        
        public TickeInsertModelApp GetEditDetails(int TicketId, int RoleId, string AllCenterId, string UserId) {
            return base.Channel.GetEditDetails(TicketId, RoleId, AllCenterId, UserId);
        }
        
        public System.Threading.Tasks.Task<TickeInsertModelApp> GetEditDetailsAsync(int TicketId, int RoleId, string AllCenterId, string UserId) {
            return base.Channel.GetEditDetailsAsync(TicketId, RoleId, AllCenterId, UserId);
        }
        
        public DisplayReferenceTicket[] GetRefQueryDetails(int TicketId) {
            return base.Channel.GetRefQueryDetails(TicketId);
        }
        
        public System.Threading.Tasks.Task<DisplayReferenceTicket[]> GetRefQueryDetailsAsync(int TicketId) {
            return base.Channel.GetRefQueryDetailsAsync(TicketId);
        }
        
        public string CancelTicketRequest(int TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.CancelTicketRequest(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> CancelTicketRequestAsync(int TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.CancelTicketRequestAsync(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public string ConfirmRequest(int TicketId, string AppId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, int userreaction, string port) {
            return base.Channel.ConfirmRequest(TicketId, AppId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, userreaction, port);
        }
        
        public System.Threading.Tasks.Task<string> ConfirmRequestAsync(int TicketId, string AppId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, int userreaction, string port) {
            return base.Channel.ConfirmRequestAsync(TicketId, AppId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, userreaction, port);
        }
        
        public string CommentReply(string TicketId, string type) {
            return base.Channel.CommentReply(TicketId, type);
        }
        
        public System.Threading.Tasks.Task<string> CommentReplyAsync(string TicketId, string type) {
            return base.Channel.CommentReplyAsync(TicketId, type);
        }
        
        public string ApproveCommentReply(string TicketId) {
            return base.Channel.ApproveCommentReply(TicketId);
        }
        
        public System.Threading.Tasks.Task<string> ApproveCommentReplyAsync(string TicketId) {
            return base.Channel.ApproveCommentReplyAsync(TicketId);
        }
        
        public CommentReplyModel GetCommentReplyDetails(int TicketId, int RoleId, string UserId) {
            return base.Channel.GetCommentReplyDetails(TicketId, RoleId, UserId);
        }
        
        public System.Threading.Tasks.Task<CommentReplyModel> GetCommentReplyDetailsAsync(int TicketId, int RoleId, string UserId) {
            return base.Channel.GetCommentReplyDetailsAsync(TicketId, RoleId, UserId);
        }
        
        public EmployeeList[] EmployeeDetails() {
            return base.Channel.EmployeeDetails();
        }
        
        public System.Threading.Tasks.Task<EmployeeList[]> EmployeeDetailsAsync() {
            return base.Channel.EmployeeDetailsAsync();
        }
        
        public string DownLoadFile(int TicketId) {
            return base.Channel.DownLoadFile(TicketId);
        }
        
        public System.Threading.Tasks.Task<string> DownLoadFileAsync(int TicketId) {
            return base.Channel.DownLoadFileAsync(TicketId);
        }
        
        public HelpDeskViewModel[] GetDetailsTicket(string Application, string DateFrom, string DateTo, string Status, string CenterID, string UserId, int RoleId) {
            return base.Channel.GetDetailsTicket(Application, DateFrom, DateTo, Status, CenterID, UserId, RoleId);
        }
        
        public System.Threading.Tasks.Task<HelpDeskViewModel[]> GetDetailsTicketAsync(string Application, string DateFrom, string DateTo, string Status, string CenterID, string UserId, int RoleId) {
            return base.Channel.GetDetailsTicketAsync(Application, DateFrom, DateTo, Status, CenterID, UserId, RoleId);
        }
        
        public BindApplicationName[] BindAppDetails(int RoleId) {
            return base.Channel.BindAppDetails(RoleId);
        }
        
        public System.Threading.Tasks.Task<BindApplicationName[]> BindAppDetailsAsync(int RoleId) {
            return base.Channel.BindAppDetailsAsync(RoleId);
        }
        
        public Severity[] BindSeverity() {
            return base.Channel.BindSeverity();
        }
        
        public System.Threading.Tasks.Task<Severity[]> BindSeverityAsync() {
            return base.Channel.BindSeverityAsync();
        }
        
        public Status[] Status() {
            return base.Channel.Status();
        }
        
        public System.Threading.Tasks.Task<Status[]> StatusAsync() {
            return base.Channel.StatusAsync();
        }
        
        public Status[] StatusEntry() {
            return base.Channel.StatusEntry();
        }
        
        public System.Threading.Tasks.Task<Status[]> StatusEntryAsync() {
            return base.Channel.StatusEntryAsync();
        }
        
        public BindCenterName[] GetCenterDetails(int RoleId, string UserId) {
            return base.Channel.GetCenterDetails(RoleId, UserId);
        }
        
        public System.Threading.Tasks.Task<BindCenterName[]> GetCenterDetailsAsync(int RoleId, string UserId) {
            return base.Channel.GetCenterDetailsAsync(RoleId, UserId);
        }
        
        public Roles[] GetAllUserRoles() {
            return base.Channel.GetAllUserRoles();
        }
        
        public System.Threading.Tasks.Task<Roles[]> GetAllUserRolesAsync() {
            return base.Channel.GetAllUserRolesAsync();
        }
        
        public GroupMailViewModel[] GetGroupMailDetails() {
            return base.Channel.GetGroupMailDetails();
        }
        
        public System.Threading.Tasks.Task<GroupMailViewModel[]> GetGroupMailDetailsAsync() {
            return base.Channel.GetGroupMailDetailsAsync();
        }
        
        public int GetRoleDetail(int RoleId) {
            return base.Channel.GetRoleDetail(RoleId);
        }
        
        public System.Threading.Tasks.Task<int> GetRoleDetailAsync(int RoleId) {
            return base.Channel.GetRoleDetailAsync(RoleId);
        }
        
        public int GetDisplayTempletId() {
            return base.Channel.GetDisplayTempletId();
        }
        
        public System.Threading.Tasks.Task<int> GetDisplayTempletIdAsync() {
            return base.Channel.GetDisplayTempletIdAsync();
        }
        
        public string GetReportTemplateById(int templateId) {
            return base.Channel.GetReportTemplateById(templateId);
        }
        
        public System.Threading.Tasks.Task<string> GetReportTemplateByIdAsync(int templateId) {
            return base.Channel.GetReportTemplateByIdAsync(templateId);
        }
        
        public BindCategoryDropdown[] BindCategory(string AppId) {
            return base.Channel.BindCategory(AppId);
        }
        
        public System.Threading.Tasks.Task<BindCategoryDropdown[]> BindCategoryAsync(string AppId) {
            return base.Channel.BindCategoryAsync(AppId);
        }
        
        public CategoryRequiredFieldViewModel[] GetRequiredField(int CategoryId) {
            return base.Channel.GetRequiredField(CategoryId);
        }
        
        public System.Threading.Tasks.Task<CategoryRequiredFieldViewModel[]> GetRequiredFieldAsync(int CategoryId) {
            return base.Channel.GetRequiredFieldAsync(CategoryId);
        }
        
        public string CheckPicked(bool picked, int TicketId, string UserId, int RoleId) {
            return base.Channel.CheckPicked(picked, TicketId, UserId, RoleId);
        }
        
        public System.Threading.Tasks.Task<string> CheckPickedAsync(bool picked, int TicketId, string UserId, int RoleId) {
            return base.Channel.CheckPickedAsync(picked, TicketId, UserId, RoleId);
        }
        
        public string TicketRectification(int TicketId, string Remarks, bool ManulRectification, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserId, string CenterId, bool IsSystem, int issuetype, string port) {
            return base.Channel.TicketRectification(TicketId, Remarks, ManulRectification, Controller, ActionName, RoleId, Name, UserName, UserId, CenterId, IsSystem, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> TicketRectificationAsync(int TicketId, string Remarks, bool ManulRectification, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserId, string CenterId, bool IsSystem, int issuetype, string port) {
            return base.Channel.TicketRectificationAsync(TicketId, Remarks, ManulRectification, Controller, ActionName, RoleId, Name, UserName, UserId, CenterId, IsSystem, issuetype, port);
        }
        
        public TranslideFieldsComboViewModel GetTranslideFieldsList(int TKID, string ConditionalValue, string DependentField) {
            return base.Channel.GetTranslideFieldsList(TKID, ConditionalValue, DependentField);
        }
        
        public System.Threading.Tasks.Task<TranslideFieldsComboViewModel> GetTranslideFieldsListAsync(int TKID, string ConditionalValue, string DependentField) {
            return base.Channel.GetTranslideFieldsListAsync(TKID, ConditionalValue, DependentField);
        }
        
        public string ManualMailProcess(string TicketId, string MailID, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserId, string CenterId, string senderComment, int issuetype, string port) {
            return base.Channel.ManualMailProcess(TicketId, MailID, Controller, ActionName, RoleId, Name, UserName, UserId, CenterId, senderComment, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> ManualMailProcessAsync(string TicketId, string MailID, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserId, string CenterId, string senderComment, int issuetype, string port) {
            return base.Channel.ManualMailProcessAsync(TicketId, MailID, Controller, ActionName, RoleId, Name, UserName, UserId, CenterId, senderComment, issuetype, port);
        }
        
        public string SaveTicketReplyComment(CommentReplyInsert obj, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.SaveTicketReplyComment(obj, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> SaveTicketReplyCommentAsync(CommentReplyInsert obj, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.SaveTicketReplyCommentAsync(obj, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public string ApprovedDisapproveTicket(int TicketId, string MultiCenterId, string CenterId, int RoleId, string UserId, string type, string Controller, string ActionName, string Name, string UserName, string UserID1, int issuetype, string port) {
            return base.Channel.ApprovedDisapproveTicket(TicketId, MultiCenterId, CenterId, RoleId, UserId, type, Controller, ActionName, Name, UserName, UserID1, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> ApprovedDisapproveTicketAsync(int TicketId, string MultiCenterId, string CenterId, int RoleId, string UserId, string type, string Controller, string ActionName, string Name, string UserName, string UserID1, int issuetype, string port) {
            return base.Channel.ApprovedDisapproveTicketAsync(TicketId, MultiCenterId, CenterId, RoleId, UserId, type, Controller, ActionName, Name, UserName, UserID1, issuetype, port);
        }
        
        public CircularViewModel1[] GetCirgularDetails(string FromDate, string ToDate, string CategoryId, int RoleId, string CenterId) {
            return base.Channel.GetCirgularDetails(FromDate, ToDate, CategoryId, RoleId, CenterId);
        }
        
        public System.Threading.Tasks.Task<CircularViewModel1[]> GetCirgularDetailsAsync(string FromDate, string ToDate, string CategoryId, int RoleId, string CenterId) {
            return base.Channel.GetCirgularDetailsAsync(FromDate, ToDate, CategoryId, RoleId, CenterId);
        }
        
        public string InsertViewTicket(int TicketId, string UserId, int RoleId, int issuetype, string port) {
            return base.Channel.InsertViewTicket(TicketId, UserId, RoleId, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> InsertViewTicketAsync(int TicketId, string UserId, int RoleId, int issuetype, string port) {
            return base.Channel.InsertViewTicketAsync(TicketId, UserId, RoleId, issuetype, port);
        }
        
        public BoardViewModel GetBoardDetails(System.DateTime fromDate, System.DateTime toDate, string CenterId, string UserId, int RoleId) {
            return base.Channel.GetBoardDetails(fromDate, toDate, CenterId, UserId, RoleId);
        }
        
        public System.Threading.Tasks.Task<BoardViewModel> GetBoardDetailsAsync(System.DateTime fromDate, System.DateTime toDate, string CenterId, string UserId, int RoleId) {
            return base.Channel.GetBoardDetailsAsync(fromDate, toDate, CenterId, UserId, RoleId);
        }
        
        public JsonSelectObject[] Centers(string searchText, int maxResults, int RoleId, string UserId) {
            return base.Channel.Centers(searchText, maxResults, RoleId, UserId);
        }
        
        public System.Threading.Tasks.Task<JsonSelectObject[]> CentersAsync(string searchText, int maxResults, int RoleId, string UserId) {
            return base.Channel.CentersAsync(searchText, maxResults, RoleId, UserId);
        }
        
        public BindApplicationName[] BindAppName() {
            return base.Channel.BindAppName();
        }
        
        public System.Threading.Tasks.Task<BindApplicationName[]> BindAppNameAsync() {
            return base.Channel.BindAppNameAsync();
        }
        
        public CategoryStatus[] BindCategoryStatus() {
            return base.Channel.BindCategoryStatus();
        }
        
        public System.Threading.Tasks.Task<CategoryStatus[]> BindCategoryStatusAsync() {
            return base.Channel.BindCategoryStatusAsync();
        }
        
        public string SaveCategory(CategoryViewModel obj, string UserId) {
            return base.Channel.SaveCategory(obj, UserId);
        }
        
        public System.Threading.Tasks.Task<string> SaveCategoryAsync(CategoryViewModel obj, string UserId) {
            return base.Channel.SaveCategoryAsync(obj, UserId);
        }
        
        public string UpdateCategory(CategoryViewModel obj, string UserId) {
            return base.Channel.UpdateCategory(obj, UserId);
        }
        
        public System.Threading.Tasks.Task<string> UpdateCategoryAsync(CategoryViewModel obj, string UserId) {
            return base.Channel.UpdateCategoryAsync(obj, UserId);
        }
        
        public AllCategories[] GetAllCategory(string AppId) {
            return base.Channel.GetAllCategory(AppId);
        }
        
        public System.Threading.Tasks.Task<AllCategories[]> GetAllCategoryAsync(string AppId) {
            return base.Channel.GetAllCategoryAsync(AppId);
        }
        
        public CategoryViewModel GetCategoryDetailsForEdit(int CategoryId) {
            return base.Channel.GetCategoryDetailsForEdit(CategoryId);
        }
        
        public System.Threading.Tasks.Task<CategoryViewModel> GetCategoryDetailsForEditAsync(int CategoryId) {
            return base.Channel.GetCategoryDetailsForEditAsync(CategoryId);
        }
        
        public GroupMailViewModel[] GetGroupMailList() {
            return base.Channel.GetGroupMailList();
        }
        
        public System.Threading.Tasks.Task<GroupMailViewModel[]> GetGroupMailListAsync() {
            return base.Channel.GetGroupMailListAsync();
        }
        
        public GroupMailViewModel GetEditGroupMailList(int Id) {
            return base.Channel.GetEditGroupMailList(Id);
        }
        
        public System.Threading.Tasks.Task<GroupMailViewModel> GetEditGroupMailListAsync(int Id) {
            return base.Channel.GetEditGroupMailListAsync(Id);
        }
        
        public JsonSelectObject[] GetCenters(string MultiCenter) {
            return base.Channel.GetCenters(MultiCenter);
        }
        
        public System.Threading.Tasks.Task<JsonSelectObject[]> GetCentersAsync(string MultiCenter) {
            return base.Channel.GetCentersAsync(MultiCenter);
        }
        
        public string SaveGroupMail(GroupMailViewModel obj, string UserId) {
            return base.Channel.SaveGroupMail(obj, UserId);
        }
        
        public System.Threading.Tasks.Task<string> SaveGroupMailAsync(GroupMailViewModel obj, string UserId) {
            return base.Channel.SaveGroupMailAsync(obj, UserId);
        }
        
        public string UpdateGroupMail(GroupMailViewModel obj, string UserId) {
            return base.Channel.UpdateGroupMail(obj, UserId);
        }
        
        public System.Threading.Tasks.Task<string> UpdateGroupMailAsync(GroupMailViewModel obj, string UserId) {
            return base.Channel.UpdateGroupMailAsync(obj, UserId);
        }
        
        public string IsActiveMailGroup(int Id) {
            return base.Channel.IsActiveMailGroup(Id);
        }
        
        public System.Threading.Tasks.Task<string> IsActiveMailGroupAsync(int Id) {
            return base.Channel.IsActiveMailGroupAsync(Id);
        }
        
        public JsonSelectObject[] GetUserRoles(string searchText, int maxResults) {
            return base.Channel.GetUserRoles(searchText, maxResults);
        }
        
        public System.Threading.Tasks.Task<JsonSelectObject[]> GetUserRolesAsync(string searchText, int maxResults) {
            return base.Channel.GetUserRolesAsync(searchText, maxResults);
        }
        
        public RequiredFieldList[] GetallCatRequiredField(int catId) {
            return base.Channel.GetallCatRequiredField(catId);
        }
        
        public System.Threading.Tasks.Task<RequiredFieldList[]> GetallCatRequiredFieldAsync(int catId) {
            return base.Channel.GetallCatRequiredFieldAsync(catId);
        }
        
        public string GetStaffRequisition(string UserId, string CenterId, string fromdate, string todate) {
            return base.Channel.GetStaffRequisition(UserId, CenterId, fromdate, todate);
        }
        
        public System.Threading.Tasks.Task<string> GetStaffRequisitionAsync(string UserId, string CenterId, string fromdate, string todate) {
            return base.Channel.GetStaffRequisitionAsync(UserId, CenterId, fromdate, todate);
        }
        
        public string SaveNote(int TicketId, string note, string UserId) {
            return base.Channel.SaveNote(TicketId, note, UserId);
        }
        
        public System.Threading.Tasks.Task<string> SaveNoteAsync(int TicketId, string note, string UserId) {
            return base.Channel.SaveNoteAsync(TicketId, note, UserId);
        }
        
        public string SaveOnHold(OnHoldModel obj, int issuetype, string port) {
            return base.Channel.SaveOnHold(obj, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> SaveOnHoldAsync(OnHoldModel obj, int issuetype, string port) {
            return base.Channel.SaveOnHoldAsync(obj, issuetype, port);
        }
        
        public string SaveAssignWork(System.DateTime date, string mailid, int TicketId, string Comment, string UserId, string ControllerName, string actinon, string CreatedBy, string Name, int RoleId, string CenterId, int issuetype, int OType, string port) {
            return base.Channel.SaveAssignWork(date, mailid, TicketId, Comment, UserId, ControllerName, actinon, CreatedBy, Name, RoleId, CenterId, issuetype, OType, port);
        }
        
        public System.Threading.Tasks.Task<string> SaveAssignWorkAsync(System.DateTime date, string mailid, int TicketId, string Comment, string UserId, string ControllerName, string actinon, string CreatedBy, string Name, int RoleId, string CenterId, int issuetype, int OType, string port) {
            return base.Channel.SaveAssignWorkAsync(date, mailid, TicketId, Comment, UserId, ControllerName, actinon, CreatedBy, Name, RoleId, CenterId, issuetype, OType, port);
        }
        
        public ConfirmationWarnaing[] ConfirmationWarnaing(string UserId) {
            return base.Channel.ConfirmationWarnaing(UserId);
        }
        
        public System.Threading.Tasks.Task<ConfirmationWarnaing[]> ConfirmationWarnaingAsync(string UserId) {
            return base.Channel.ConfirmationWarnaingAsync(UserId);
        }
        
        public BindCenterwiseEmployee[] GetEmployeeCenterWise(string centerid) {
            return base.Channel.GetEmployeeCenterWise(centerid);
        }
        
        public System.Threading.Tasks.Task<BindCenterwiseEmployee[]> GetEmployeeCenterWiseAsync(string centerid) {
            return base.Channel.GetEmployeeCenterWiseAsync(centerid);
        }
        
        public string SaveAndRectifyTicket(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string Remarks, bool ManulRectification, bool IsSystem, int isssuetype, string port) {
            return base.Channel.SaveAndRectifyTicket(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, Remarks, ManulRectification, IsSystem, isssuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> SaveAndRectifyTicketAsync(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string Remarks, bool ManulRectification, bool IsSystem, int isssuetype, string port) {
            return base.Channel.SaveAndRectifyTicketAsync(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, Remarks, ManulRectification, IsSystem, isssuetype, port);
        }
        
        public string NotSatisfyTicketRequest(int TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.NotSatisfyTicketRequest(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> NotSatisfyTicketRequestAsync(int TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.NotSatisfyTicketRequestAsync(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public OwnerShipTypevm[] GetOwnershipType() {
            return base.Channel.GetOwnershipType();
        }
        
        public System.Threading.Tasks.Task<OwnerShipTypevm[]> GetOwnershipTypeAsync() {
            return base.Channel.GetOwnershipTypeAsync();
        }
        
        public int AddRectifierhierarchy(int Appid, int CategoryId, string EmpId, int Level, int SLA, string Createdby, int Ownershiptype) {
            return base.Channel.AddRectifierhierarchy(Appid, CategoryId, EmpId, Level, SLA, Createdby, Ownershiptype);
        }
        
        public System.Threading.Tasks.Task<int> AddRectifierhierarchyAsync(int Appid, int CategoryId, string EmpId, int Level, int SLA, string Createdby, int Ownershiptype) {
            return base.Channel.AddRectifierhierarchyAsync(Appid, CategoryId, EmpId, Level, SLA, Createdby, Ownershiptype);
        }
        
        public Rectifierhierarchyvm[] GetRectifierhierarchy(int Appid, int CategoryId) {
            return base.Channel.GetRectifierhierarchy(Appid, CategoryId);
        }
        
        public System.Threading.Tasks.Task<Rectifierhierarchyvm[]> GetRectifierhierarchyAsync(int Appid, int CategoryId) {
            return base.Channel.GetRectifierhierarchyAsync(Appid, CategoryId);
        }
        
        public string BulkConfirmation(string TicketId, string AppId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, int useraction, string port) {
            return base.Channel.BulkConfirmation(TicketId, AppId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, useraction, port);
        }
        
        public System.Threading.Tasks.Task<string> BulkConfirmationAsync(string TicketId, string AppId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, int useraction, string port) {
            return base.Channel.BulkConfirmationAsync(TicketId, AppId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, useraction, port);
        }
        
        public string BulkCancelTicketRequest(string TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.BulkCancelTicketRequest(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> BulkCancelTicketRequestAsync(string TicketId, string Comment, string Controller, string ActionName, int RoleId, string Name, string UserName, string UserID, string CenterId, int issuetype, string port) {
            return base.Channel.BulkCancelTicketRequestAsync(TicketId, Comment, Controller, ActionName, RoleId, Name, UserName, UserID, CenterId, issuetype, port);
        }
        
        public EmployeeList[] EmployeeDetailsCenterWise(string centerid) {
            return base.Channel.EmployeeDetailsCenterWise(centerid);
        }
        
        public System.Threading.Tasks.Task<EmployeeList[]> EmployeeDetailsCenterWiseAsync(string centerid) {
            return base.Channel.EmployeeDetailsCenterWiseAsync(centerid);
        }
        
        public IssystemIssueVm[] Issuetype() {
            return base.Channel.Issuetype();
        }
        
        public System.Threading.Tasks.Task<IssystemIssueVm[]> IssuetypeAsync() {
            return base.Channel.IssuetypeAsync();
        }
        
        public TicketNoteDetails[] GetNotes(string UserId, int TicketId, int RoleId) {
            return base.Channel.GetNotes(UserId, TicketId, RoleId);
        }
        
        public System.Threading.Tasks.Task<TicketNoteDetails[]> GetNotesAsync(string UserId, int TicketId, int RoleId) {
            return base.Channel.GetNotesAsync(UserId, TicketId, RoleId);
        }
        
        public HelpDeskForwardDetails[] GetForwardDetails(int TicketID) {
            return base.Channel.GetForwardDetails(TicketID);
        }
        
        public System.Threading.Tasks.Task<HelpDeskForwardDetails[]> GetForwardDetailsAsync(int TicketID) {
            return base.Channel.GetForwardDetailsAsync(TicketID);
        }
        
        public string SaveTicketnew(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string port) {
            return base.Channel.SaveTicketnew(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, port);
        }
        
        public System.Threading.Tasks.Task<string> SaveTicketnewAsync(TickeInsertModelApp obj, int RoleId, string Name, string UserName, string UserID, string CenterId, string Controller, string ActionName, string port) {
            return base.Channel.SaveTicketnewAsync(obj, RoleId, Name, UserName, UserID, CenterId, Controller, ActionName, port);
        }
        
        public BindCategoryDropdown[] GetCategoriesMendatoryAttachment() {
            return base.Channel.GetCategoriesMendatoryAttachment();
        }
        
        public System.Threading.Tasks.Task<BindCategoryDropdown[]> GetCategoriesMendatoryAttachmentAsync() {
            return base.Channel.GetCategoriesMendatoryAttachmentAsync();
        }
        
        public int GetTicketCount(string Application, System.DateTime DateFrom, System.DateTime DateTo, int Status, string CenterID, string UserId, int RoleId) {
            return base.Channel.GetTicketCount(Application, DateFrom, DateTo, Status, CenterID, UserId, RoleId);
        }
        
        public System.Threading.Tasks.Task<int> GetTicketCountAsync(string Application, System.DateTime DateFrom, System.DateTime DateTo, int Status, string CenterID, string UserId, int RoleId) {
            return base.Channel.GetTicketCountAsync(Application, DateFrom, DateTo, Status, CenterID, UserId, RoleId);
        }
        
        public string GetCheckForApprover(int TicketId, string UserId, int RoleId) {
            return base.Channel.GetCheckForApprover(TicketId, UserId, RoleId);
        }
        
        public System.Threading.Tasks.Task<string> GetCheckForApproverAsync(int TicketId, string UserId, int RoleId) {
            return base.Channel.GetCheckForApproverAsync(TicketId, UserId, RoleId);
        }
        
        public string ApprovedDisapproveTicket_New(int TicketId, string MultiCenterId, string CenterId, int RoleId, string UserId, string type, string Controller, string ActionName, string Name, string UserName, string UserID1, int issuetype, string port) {
            return base.Channel.ApprovedDisapproveTicket_New(TicketId, MultiCenterId, CenterId, RoleId, UserId, type, Controller, ActionName, Name, UserName, UserID1, issuetype, port);
        }
        
        public System.Threading.Tasks.Task<string> ApprovedDisapproveTicket_NewAsync(int TicketId, string MultiCenterId, string CenterId, int RoleId, string UserId, string type, string Controller, string ActionName, string Name, string UserName, string UserID1, int issuetype, string port) {
            return base.Channel.ApprovedDisapproveTicket_NewAsync(TicketId, MultiCenterId, CenterId, RoleId, UserId, type, Controller, ActionName, Name, UserName, UserID1, issuetype, port);
        }
        
        public DefultFilter GetDefaultFilter(string UserID) {
            return base.Channel.GetDefaultFilter(UserID);
        }
        
        public System.Threading.Tasks.Task<DefultFilter> GetDefaultFilterAsync(string UserID) {
            return base.Channel.GetDefaultFilterAsync(UserID);
        }
        
        public int AddUpdateDefaultFilter(string UserID, bool Isactive, string CenterID, string Createdby, string AppId, int StatusID) {
            return base.Channel.AddUpdateDefaultFilter(UserID, Isactive, CenterID, Createdby, AppId, StatusID);
        }
        
        public System.Threading.Tasks.Task<int> AddUpdateDefaultFilterAsync(string UserID, bool Isactive, string CenterID, string Createdby, string AppId, int StatusID) {
            return base.Channel.AddUpdateDefaultFilterAsync(UserID, Isactive, CenterID, Createdby, AppId, StatusID);
        }
        
        public AllProcedure[] GetAllProcedure() {
            return base.Channel.GetAllProcedure();
        }
        
        public System.Threading.Tasks.Task<AllProcedure[]> GetAllProcedureAsync() {
            return base.Channel.GetAllProcedureAsync();
        }
        
        public bool RequiredfieldsValidation(string fieldname, string fieldvalue) {
            return base.Channel.RequiredfieldsValidation(fieldname, fieldvalue);
        }
        
        public System.Threading.Tasks.Task<bool> RequiredfieldsValidationAsync(string fieldname, string fieldvalue) {
            return base.Channel.RequiredfieldsValidationAsync(fieldname, fieldvalue);
        }
    }
}

#pragma warning restore 1591
