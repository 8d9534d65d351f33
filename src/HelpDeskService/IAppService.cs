namespace IxriDor.HelpDeskService {
    using System.ServiceModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HelpDeskService.IAppService")]
    public interface IAppService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Validate", ReplyAction="http://tempuri.org/IAppService/ValidateResponse")]
        int Validate(string UserId, string PassWord);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Validate", ReplyAction="http://tempuri.org/IAppService/ValidateResponse")]
        System.Threading.Tasks.Task<int> ValidateAsync(string UserId, string PassWord);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveProvisional", ReplyAction="http://tempuri.org/IAppService/SaveProvisionalResponse")]
        FeeReceiptVm[] SaveProvisional(
                    string crsCode, 
                    string Name, 
                    string MobileNo, 
                    string State, 
                    string City, 
                    string Stream, 
                    string Email, 
                    string PayMode, 
                    string PayModeNo, 
                    string PayModeDate, 
                    string BankName, 
                    decimal Amount, 
                    string PSID, 
                    string USID, 
                    string CreatedBy, 
                    string Address, 
                    bool FOC, 
                    string RefBookNo, 
                    string RefReceiptNo, 
                    string PaymentDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveProvisional", ReplyAction="http://tempuri.org/IAppService/SaveProvisionalResponse")]
        System.Threading.Tasks.Task<FeeReceiptVm[]> SaveProvisionalAsync(
                    string crsCode, 
                    string Name, 
                    string MobileNo, 
                    string State, 
                    string City, 
                    string Stream, 
                    string Email, 
                    string PayMode, 
                    string PayModeNo, 
                    string PayModeDate, 
                    string BankName, 
                    decimal Amount, 
                    string PSID, 
                    string USID, 
                    string CreatedBy, 
                    string Address, 
                    bool FOC, 
                    string RefBookNo, 
                    string RefReceiptNo, 
                    string PaymentDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateDepositDate", ReplyAction="http://tempuri.org/IAppService/UpdateDepositDateResponse")]
        string UpdateDepositDate(PmrNumbers obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateDepositDate", ReplyAction="http://tempuri.org/IAppService/UpdateDepositDateResponse")]
        System.Threading.Tasks.Task<string> UpdateDepositDateAsync(PmrNumbers obj);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCourseFeeDetails", ReplyAction="http://tempuri.org/IAppService/GetCourseFeeDetailsResponse")]
        CrsFeeDetails GetCourseFeeDetails(string crsCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCourseFeeDetails", ReplyAction="http://tempuri.org/IAppService/GetCourseFeeDetailsResponse")]
        System.Threading.Tasks.Task<CrsFeeDetails> GetCourseFeeDetailsAsync(string crsCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SearchBy", ReplyAction="http://tempuri.org/IAppService/SearchByResponse")]
        StudentDetailDC[] SearchBy(string SearchType, string Value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SearchBy", ReplyAction="http://tempuri.org/IAppService/SearchByResponse")]
        System.Threading.Tasks.Task<StudentDetailDC[]> SearchByAsync(string SearchType, string Value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCourseByStream", ReplyAction="http://tempuri.org/IAppService/GetCourseByStreamResponse")]
        ComboBoxViewModel[] GetCourseByStream(int StreamId, string StreamName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCourseByStream", ReplyAction="http://tempuri.org/IAppService/GetCourseByStreamResponse")]
        System.Threading.Tasks.Task<ComboBoxViewModel[]> GetCourseByStreamAsync(int StreamId, string StreamName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllActiveCourse", ReplyAction="http://tempuri.org/IAppService/GetAllActiveCourseResponse")]
        CrsMasterViewModel[] GetAllActiveCourse(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllActiveCourse", ReplyAction="http://tempuri.org/IAppService/GetAllActiveCourseResponse")]
        System.Threading.Tasks.Task<CrsMasterViewModel[]> GetAllActiveCourseAsync(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetProvisionalDetailsForDeposit", ReplyAction="http://tempuri.org/IAppService/GetProvisionalDetailsForDepositResponse")]
        DepositViewModel[] GetProvisionalDetailsForDeposit(string UserID, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetProvisionalDetailsForDeposit", ReplyAction="http://tempuri.org/IAppService/GetProvisionalDetailsForDepositResponse")]
        System.Threading.Tasks.Task<DepositViewModel[]> GetProvisionalDetailsForDepositAsync(string UserID, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllStreams", ReplyAction="http://tempuri.org/IAppService/GetAllStreamsResponse")]
        StreamViewModel[] GetAllStreams();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllStreams", ReplyAction="http://tempuri.org/IAppService/GetAllStreamsResponse")]
        System.Threading.Tasks.Task<StreamViewModel[]> GetAllStreamsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllPayModeTypes", ReplyAction="http://tempuri.org/IAppService/GetAllPayModeTypesResponse")]
        PayModeTypesViewModel[] GetAllPayModeTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllPayModeTypes", ReplyAction="http://tempuri.org/IAppService/GetAllPayModeTypesResponse")]
        System.Threading.Tasks.Task<PayModeTypesViewModel[]> GetAllPayModeTypesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveProvisionalDeposit", ReplyAction="http://tempuri.org/IAppService/SaveProvisionalDepositResponse")]
        string SaveProvisionalDeposit(string UserID, string IDs, string DepositedDate, string DepositNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveProvisionalDeposit", ReplyAction="http://tempuri.org/IAppService/SaveProvisionalDepositResponse")]
        System.Threading.Tasks.Task<string> SaveProvisionalDepositAsync(string UserID, string IDs, string DepositedDate, string DepositNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetSummaryOfDay", ReplyAction="http://tempuri.org/IAppService/GetSummaryOfDayResponse")]
        SummaryOfTodayViewModel GetSummaryOfDay(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetSummaryOfDay", ReplyAction="http://tempuri.org/IAppService/GetSummaryOfDayResponse")]
        System.Threading.Tasks.Task<SummaryOfTodayViewModel> GetSummaryOfDayAsync(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllNotification", ReplyAction="http://tempuri.org/IAppService/GetAllNotificationResponse")]
        NotificationViewModel[] GetAllNotification(int LastNotificationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllNotification", ReplyAction="http://tempuri.org/IAppService/GetAllNotificationResponse")]
        System.Threading.Tasks.Task<NotificationViewModel[]> GetAllNotificationAsync(int LastNotificationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCircular", ReplyAction="http://tempuri.org/IAppService/GetCircularResponse")]
        USP_DisplayCircularDetails_APP_Result[] GetCircular(int TicketId, string UserId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCircular", ReplyAction="http://tempuri.org/IAppService/GetCircularResponse")]
        System.Threading.Tasks.Task<USP_DisplayCircularDetails_APP_Result[]> GetCircularAsync(int TicketId, string UserId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCircularByTicketId", ReplyAction="http://tempuri.org/IAppService/GetCircularByTicketIdResponse")]
        CircularViewmodel[] GetCircularByTicketId(long TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCircularByTicketId", ReplyAction="http://tempuri.org/IAppService/GetCircularByTicketIdResponse")]
        System.Threading.Tasks.Task<CircularViewmodel[]> GetCircularByTicketIdAsync(long TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAppMenus", ReplyAction="http://tempuri.org/IAppService/GetAppMenusResponse")]
        AppMenusViewModel[] GetAppMenus(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAppMenus", ReplyAction="http://tempuri.org/IAppService/GetAppMenusResponse")]
        System.Threading.Tasks.Task<AppMenusViewModel[]> GetAppMenusAsync(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllTicketStatus", ReplyAction="http://tempuri.org/IAppService/GetAllTicketStatusResponse")]
        TicketStatusViewModel[] GetAllTicketStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllTicketStatus", ReplyAction="http://tempuri.org/IAppService/GetAllTicketStatusResponse")]
        System.Threading.Tasks.Task<TicketStatusViewModel[]> GetAllTicketStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetALLUserCenters", ReplyAction="http://tempuri.org/IAppService/GetALLUserCentersResponse")]
        UserCentersViewModel[] GetALLUserCenters(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetALLUserCenters", ReplyAction="http://tempuri.org/IAppService/GetALLUserCentersResponse")]
        System.Threading.Tasks.Task<UserCentersViewModel[]> GetALLUserCentersAsync(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketList", ReplyAction="http://tempuri.org/IAppService/GetTicketListResponse")]
        TicketsList[] GetTicketList(string appId, string fromDate, string toDate, int status, string centerId, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketList", ReplyAction="http://tempuri.org/IAppService/GetTicketListResponse")]
        System.Threading.Tasks.Task<TicketsList[]> GetTicketListAsync(string appId, string fromDate, string toDate, int status, string centerId, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketAppDetails", ReplyAction="http://tempuri.org/IAppService/GetTicketAppDetailsResponse")]
        TickectAppDetails[] GetTicketAppDetails(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketAppDetails", ReplyAction="http://tempuri.org/IAppService/GetTicketAppDetailsResponse")]
        System.Threading.Tasks.Task<TickectAppDetails[]> GetTicketAppDetailsAsync(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStudentBySearch", ReplyAction="http://tempuri.org/IAppService/GetStudentBySearchResponse")]
        StudentSummary[] GetStudentBySearch(string SearchText, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStudentBySearch", ReplyAction="http://tempuri.org/IAppService/GetStudentBySearchResponse")]
        System.Threading.Tasks.Task<StudentSummary[]> GetStudentBySearchAsync(string SearchText, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStudentBySearchApp", ReplyAction="http://tempuri.org/IAppService/GetStudentBySearchAppResponse")]
        StudentSummary[] GetStudentBySearchApp(string SearchText, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStudentBySearchApp", ReplyAction="http://tempuri.org/IAppService/GetStudentBySearchAppResponse")]
        System.Threading.Tasks.Task<StudentSummary[]> GetStudentBySearchAppAsync(string SearchText, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetSearchOption", ReplyAction="http://tempuri.org/IAppService/GetSearchOptionResponse")]
        ComboBoxViewModel[] GetSearchOption(string SoFor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetSearchOption", ReplyAction="http://tempuri.org/IAppService/GetSearchOptionResponse")]
        System.Threading.Tasks.Task<ComboBoxViewModel[]> GetSearchOptionAsync(string SoFor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApproveDisapproveWithComment", ReplyAction="http://tempuri.org/IAppService/ApproveDisapproveWithCommentResponse")]
        string ApproveDisapproveWithComment(string TicketId, string type, string Comment, string UserId, int issuetype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApproveDisapproveWithComment", ReplyAction="http://tempuri.org/IAppService/ApproveDisapproveWithCommentResponse")]
        System.Threading.Tasks.Task<string> ApproveDisapproveWithCommentAsync(string TicketId, string type, string Comment, string UserId, int issuetype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAppUpdates", ReplyAction="http://tempuri.org/IAppService/GetAppUpdatesResponse")]
        AppUpdatesVm[] GetAppUpdates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAppUpdates", ReplyAction="http://tempuri.org/IAppService/GetAppUpdatesResponse")]
        System.Threading.Tasks.Task<AppUpdatesVm[]> GetAppUpdatesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllProvisionals", ReplyAction="http://tempuri.org/IAppService/GetAllProvisionalsResponse")]
        DepositViewModel[] GetAllProvisionals(string UserID, string Type, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllProvisionals", ReplyAction="http://tempuri.org/IAppService/GetAllProvisionalsResponse")]
        System.Threading.Tasks.Task<DepositViewModel[]> GetAllProvisionalsAsync(string UserID, string Type, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDepositedEval", ReplyAction="http://tempuri.org/IAppService/GetDepositedEvalResponse")]
        DepositEvalViewModel[] GetDepositedEval(string UserID, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDepositedEval", ReplyAction="http://tempuri.org/IAppService/GetDepositedEvalResponse")]
        System.Threading.Tasks.Task<DepositEvalViewModel[]> GetDepositedEvalAsync(string UserID, string FromDate, string ToDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UploadDepositedAttachment", ReplyAction="http://tempuri.org/IAppService/UploadDepositedAttachmentResponse")]
        string UploadDepositedAttachment(string ID, string UserID, string sFileData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UploadDepositedAttachment", ReplyAction="http://tempuri.org/IAppService/UploadDepositedAttachmentResponse")]
        System.Threading.Tasks.Task<string> UploadDepositedAttachmentAsync(string ID, string UserID, string sFileData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDepositedAttachment", ReplyAction="http://tempuri.org/IAppService/GetDepositedAttachmentResponse")]
        string GetDepositedAttachment(string ID, string UserID, string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDepositedAttachment", ReplyAction="http://tempuri.org/IAppService/GetDepositedAttachmentResponse")]
        System.Threading.Tasks.Task<string> GetDepositedAttachmentAsync(string ID, string UserID, string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCrsDetail", ReplyAction="http://tempuri.org/IAppService/GetAllCrsDetailResponse")]
        CrsAllCrsDetailVM[] GetAllCrsDetail(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCrsDetail", ReplyAction="http://tempuri.org/IAppService/GetAllCrsDetailResponse")]
        System.Threading.Tasks.Task<CrsAllCrsDetailVM[]> GetAllCrsDetailAsync(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetLumpSumDiscountPercent", ReplyAction="http://tempuri.org/IAppService/GetLumpSumDiscountPercentResponse")]
        string GetLumpSumDiscountPercent();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetLumpSumDiscountPercent", ReplyAction="http://tempuri.org/IAppService/GetLumpSumDiscountPercentResponse")]
        System.Threading.Tasks.Task<string> GetLumpSumDiscountPercentAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStdRecptSummary", ReplyAction="http://tempuri.org/IAppService/GetStdRecptSummaryResponse")]
        StdRecptSummaryVM[] GetStdRecptSummary(string RegRecptMobOtherNo, string StdName, string CenterId, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStdRecptSummary", ReplyAction="http://tempuri.org/IAppService/GetStdRecptSummaryResponse")]
        System.Threading.Tasks.Task<StdRecptSummaryVM[]> GetStdRecptSummaryAsync(string RegRecptMobOtherNo, string StdName, string CenterId, string SearchType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCenters", ReplyAction="http://tempuri.org/IAppService/GetAllCentersResponse")]
        UserCentersViewModel[] GetAllCenters();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCenters", ReplyAction="http://tempuri.org/IAppService/GetAllCentersResponse")]
        System.Threading.Tasks.Task<UserCentersViewModel[]> GetAllCentersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketDetailsforAAkashlive", ReplyAction="http://tempuri.org/IAppService/GetTicketDetailsforAAkashliveResponse")]
        CalritroTicketDetails[] GetTicketDetailsforAAkashlive(string Ticket, string mobile, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketDetailsforAAkashlive", ReplyAction="http://tempuri.org/IAppService/GetTicketDetailsforAAkashliveResponse")]
        System.Threading.Tasks.Task<CalritroTicketDetails[]> GetTicketDetailsforAAkashliveAsync(string Ticket, string mobile, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicket", ReplyAction="http://tempuri.org/IAppService/SaveTicketResponse")]
        string SaveTicket(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string port, 
                    int i);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicket", ReplyAction="http://tempuri.org/IAppService/SaveTicketResponse")]
        System.Threading.Tasks.Task<string> SaveTicketAsync(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string port, 
                    int i);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEditDetails", ReplyAction="http://tempuri.org/IAppService/GetEditDetailsResponse")]
        TickeInsertModelApp GetEditDetails(int TicketId, int RoleId, string AllCenterId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEditDetails", ReplyAction="http://tempuri.org/IAppService/GetEditDetailsResponse")]
        System.Threading.Tasks.Task<TickeInsertModelApp> GetEditDetailsAsync(int TicketId, int RoleId, string AllCenterId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRefQueryDetails", ReplyAction="http://tempuri.org/IAppService/GetRefQueryDetailsResponse")]
        DisplayReferenceTicket[] GetRefQueryDetails(int TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRefQueryDetails", ReplyAction="http://tempuri.org/IAppService/GetRefQueryDetailsResponse")]
        System.Threading.Tasks.Task<DisplayReferenceTicket[]> GetRefQueryDetailsAsync(int TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CancelTicketRequest", ReplyAction="http://tempuri.org/IAppService/CancelTicketRequestResponse")]
        string CancelTicketRequest(
                    int TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CancelTicketRequest", ReplyAction="http://tempuri.org/IAppService/CancelTicketRequestResponse")]
        System.Threading.Tasks.Task<string> CancelTicketRequestAsync(
                    int TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ConfirmRequest", ReplyAction="http://tempuri.org/IAppService/ConfirmRequestResponse")]
        string ConfirmRequest(
                    int TicketId, 
                    string AppId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    int userreaction, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ConfirmRequest", ReplyAction="http://tempuri.org/IAppService/ConfirmRequestResponse")]
        System.Threading.Tasks.Task<string> ConfirmRequestAsync(
                    int TicketId, 
                    string AppId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    int userreaction, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CommentReply", ReplyAction="http://tempuri.org/IAppService/CommentReplyResponse")]
        string CommentReply(string TicketId, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CommentReply", ReplyAction="http://tempuri.org/IAppService/CommentReplyResponse")]
        System.Threading.Tasks.Task<string> CommentReplyAsync(string TicketId, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApproveCommentReply", ReplyAction="http://tempuri.org/IAppService/ApproveCommentReplyResponse")]
        string ApproveCommentReply(string TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApproveCommentReply", ReplyAction="http://tempuri.org/IAppService/ApproveCommentReplyResponse")]
        System.Threading.Tasks.Task<string> ApproveCommentReplyAsync(string TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCommentReplyDetails", ReplyAction="http://tempuri.org/IAppService/GetCommentReplyDetailsResponse")]
        CommentReplyModel GetCommentReplyDetails(int TicketId, int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCommentReplyDetails", ReplyAction="http://tempuri.org/IAppService/GetCommentReplyDetailsResponse")]
        System.Threading.Tasks.Task<CommentReplyModel> GetCommentReplyDetailsAsync(int TicketId, int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/EmployeeDetails", ReplyAction="http://tempuri.org/IAppService/EmployeeDetailsResponse")]
        EmployeeList[] EmployeeDetails();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/EmployeeDetails", ReplyAction="http://tempuri.org/IAppService/EmployeeDetailsResponse")]
        System.Threading.Tasks.Task<EmployeeList[]> EmployeeDetailsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/DownLoadFile", ReplyAction="http://tempuri.org/IAppService/DownLoadFileResponse")]
        string DownLoadFile(int TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/DownLoadFile", ReplyAction="http://tempuri.org/IAppService/DownLoadFileResponse")]
        System.Threading.Tasks.Task<string> DownLoadFileAsync(int TicketId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDetailsTicket", ReplyAction="http://tempuri.org/IAppService/GetDetailsTicketResponse")]
        HelpDeskViewModel[] GetDetailsTicket(string Application, string DateFrom, string DateTo, string Status, string CenterID, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDetailsTicket", ReplyAction="http://tempuri.org/IAppService/GetDetailsTicketResponse")]
        System.Threading.Tasks.Task<HelpDeskViewModel[]> GetDetailsTicketAsync(string Application, string DateFrom, string DateTo, string Status, string CenterID, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindAppDetails", ReplyAction="http://tempuri.org/IAppService/BindAppDetailsResponse")]
        BindApplicationName[] BindAppDetails(int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindAppDetails", ReplyAction="http://tempuri.org/IAppService/BindAppDetailsResponse")]
        System.Threading.Tasks.Task<BindApplicationName[]> BindAppDetailsAsync(int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindSeverity", ReplyAction="http://tempuri.org/IAppService/BindSeverityResponse")]
        Severity[] BindSeverity();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindSeverity", ReplyAction="http://tempuri.org/IAppService/BindSeverityResponse")]
        System.Threading.Tasks.Task<Severity[]> BindSeverityAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Status", ReplyAction="http://tempuri.org/IAppService/StatusResponse")]
        Status[] Status();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Status", ReplyAction="http://tempuri.org/IAppService/StatusResponse")]
        System.Threading.Tasks.Task<Status[]> StatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/StatusEntry", ReplyAction="http://tempuri.org/IAppService/StatusEntryResponse")]
        Status[] StatusEntry();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/StatusEntry", ReplyAction="http://tempuri.org/IAppService/StatusEntryResponse")]
        System.Threading.Tasks.Task<Status[]> StatusEntryAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCenterDetails", ReplyAction="http://tempuri.org/IAppService/GetCenterDetailsResponse")]
        BindCenterName[] GetCenterDetails(int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCenterDetails", ReplyAction="http://tempuri.org/IAppService/GetCenterDetailsResponse")]
        System.Threading.Tasks.Task<BindCenterName[]> GetCenterDetailsAsync(int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllUserRoles", ReplyAction="http://tempuri.org/IAppService/GetAllUserRolesResponse")]
        Roles[] GetAllUserRoles();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllUserRoles", ReplyAction="http://tempuri.org/IAppService/GetAllUserRolesResponse")]
        System.Threading.Tasks.Task<Roles[]> GetAllUserRolesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetGroupMailDetails", ReplyAction="http://tempuri.org/IAppService/GetGroupMailDetailsResponse")]
        GroupMailViewModel[] GetGroupMailDetails();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetGroupMailDetails", ReplyAction="http://tempuri.org/IAppService/GetGroupMailDetailsResponse")]
        System.Threading.Tasks.Task<GroupMailViewModel[]> GetGroupMailDetailsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRoleDetail", ReplyAction="http://tempuri.org/IAppService/GetRoleDetailResponse")]
        int GetRoleDetail(int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRoleDetail", ReplyAction="http://tempuri.org/IAppService/GetRoleDetailResponse")]
        System.Threading.Tasks.Task<int> GetRoleDetailAsync(int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDisplayTempletId", ReplyAction="http://tempuri.org/IAppService/GetDisplayTempletIdResponse")]
        int GetDisplayTempletId();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDisplayTempletId", ReplyAction="http://tempuri.org/IAppService/GetDisplayTempletIdResponse")]
        System.Threading.Tasks.Task<int> GetDisplayTempletIdAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetReportTemplateById", ReplyAction="http://tempuri.org/IAppService/GetReportTemplateByIdResponse")]
        string GetReportTemplateById(int templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetReportTemplateById", ReplyAction="http://tempuri.org/IAppService/GetReportTemplateByIdResponse")]
        System.Threading.Tasks.Task<string> GetReportTemplateByIdAsync(int templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindCategory", ReplyAction="http://tempuri.org/IAppService/BindCategoryResponse")]
        BindCategoryDropdown[] BindCategory(string AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindCategory", ReplyAction="http://tempuri.org/IAppService/BindCategoryResponse")]
        System.Threading.Tasks.Task<BindCategoryDropdown[]> BindCategoryAsync(string AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRequiredField", ReplyAction="http://tempuri.org/IAppService/GetRequiredFieldResponse")]
        CategoryRequiredFieldViewModel[] GetRequiredField(int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRequiredField", ReplyAction="http://tempuri.org/IAppService/GetRequiredFieldResponse")]
        System.Threading.Tasks.Task<CategoryRequiredFieldViewModel[]> GetRequiredFieldAsync(int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CheckPicked", ReplyAction="http://tempuri.org/IAppService/CheckPickedResponse")]
        string CheckPicked(bool picked, int TicketId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/CheckPicked", ReplyAction="http://tempuri.org/IAppService/CheckPickedResponse")]
        System.Threading.Tasks.Task<string> CheckPickedAsync(bool picked, int TicketId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/TicketRectification", ReplyAction="http://tempuri.org/IAppService/TicketRectificationResponse")]
        string TicketRectification(
                    int TicketId, 
                    string Remarks, 
                    bool ManulRectification, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserId, 
                    string CenterId, 
                    bool IsSystem, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/TicketRectification", ReplyAction="http://tempuri.org/IAppService/TicketRectificationResponse")]
        System.Threading.Tasks.Task<string> TicketRectificationAsync(
                    int TicketId, 
                    string Remarks, 
                    bool ManulRectification, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserId, 
                    string CenterId, 
                    bool IsSystem, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTranslideFieldsList", ReplyAction="http://tempuri.org/IAppService/GetTranslideFieldsListResponse")]
        TranslideFieldsComboViewModel GetTranslideFieldsList(int TKID, string ConditionalValue, string DependentField);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTranslideFieldsList", ReplyAction="http://tempuri.org/IAppService/GetTranslideFieldsListResponse")]
        System.Threading.Tasks.Task<TranslideFieldsComboViewModel> GetTranslideFieldsListAsync(int TKID, string ConditionalValue, string DependentField);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ManualMailProcess", ReplyAction="http://tempuri.org/IAppService/ManualMailProcessResponse")]
        string ManualMailProcess(
                    string TicketId, 
                    string MailID, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserId, 
                    string CenterId, 
                    string senderComment, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ManualMailProcess", ReplyAction="http://tempuri.org/IAppService/ManualMailProcessResponse")]
        System.Threading.Tasks.Task<string> ManualMailProcessAsync(
                    string TicketId, 
                    string MailID, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserId, 
                    string CenterId, 
                    string senderComment, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicketReplyComment", ReplyAction="http://tempuri.org/IAppService/SaveTicketReplyCommentResponse")]
        string SaveTicketReplyComment(
                    CommentReplyInsert obj, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicketReplyComment", ReplyAction="http://tempuri.org/IAppService/SaveTicketReplyCommentResponse")]
        System.Threading.Tasks.Task<string> SaveTicketReplyCommentAsync(
                    CommentReplyInsert obj, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApprovedDisapproveTicket", ReplyAction="http://tempuri.org/IAppService/ApprovedDisapproveTicketResponse")]
        string ApprovedDisapproveTicket(
                    int TicketId, 
                    string MultiCenterId, 
                    string CenterId, 
                    int RoleId, 
                    string UserId, 
                    string type, 
                    string Controller, 
                    string ActionName, 
                    string Name, 
                    string UserName, 
                    [System.ServiceModel.MessageParameterAttribute(Name="UserID")] string UserID1, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApprovedDisapproveTicket", ReplyAction="http://tempuri.org/IAppService/ApprovedDisapproveTicketResponse")]
        System.Threading.Tasks.Task<string> ApprovedDisapproveTicketAsync(
                    int TicketId, 
                    string MultiCenterId, 
                    string CenterId, 
                    int RoleId, 
                    string UserId, 
                    string type, 
                    string Controller, 
                    string ActionName, 
                    string Name, 
                    string UserName, 
                    [System.ServiceModel.MessageParameterAttribute(Name="UserID")] string UserID1, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCirgularDetails", ReplyAction="http://tempuri.org/IAppService/GetCirgularDetailsResponse")]
        CircularViewModel1[] GetCirgularDetails(string FromDate, string ToDate, string CategoryId, int RoleId, string CenterId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCirgularDetails", ReplyAction="http://tempuri.org/IAppService/GetCirgularDetailsResponse")]
        System.Threading.Tasks.Task<CircularViewModel1[]> GetCirgularDetailsAsync(string FromDate, string ToDate, string CategoryId, int RoleId, string CenterId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/InsertViewTicket", ReplyAction="http://tempuri.org/IAppService/InsertViewTicketResponse")]
        string InsertViewTicket(int TicketId, string UserId, int RoleId, int issuetype, string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/InsertViewTicket", ReplyAction="http://tempuri.org/IAppService/InsertViewTicketResponse")]
        System.Threading.Tasks.Task<string> InsertViewTicketAsync(int TicketId, string UserId, int RoleId, int issuetype, string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetBoardDetails", ReplyAction="http://tempuri.org/IAppService/GetBoardDetailsResponse")]
        BoardViewModel GetBoardDetails(System.DateTime fromDate, System.DateTime toDate, string CenterId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetBoardDetails", ReplyAction="http://tempuri.org/IAppService/GetBoardDetailsResponse")]
        System.Threading.Tasks.Task<BoardViewModel> GetBoardDetailsAsync(System.DateTime fromDate, System.DateTime toDate, string CenterId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Centers", ReplyAction="http://tempuri.org/IAppService/CentersResponse")]
        JsonSelectObject[] Centers(string searchText, int maxResults, int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Centers", ReplyAction="http://tempuri.org/IAppService/CentersResponse")]
        System.Threading.Tasks.Task<JsonSelectObject[]> CentersAsync(string searchText, int maxResults, int RoleId, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindAppName", ReplyAction="http://tempuri.org/IAppService/BindAppNameResponse")]
        BindApplicationName[] BindAppName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindAppName", ReplyAction="http://tempuri.org/IAppService/BindAppNameResponse")]
        System.Threading.Tasks.Task<BindApplicationName[]> BindAppNameAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindCategoryStatus", ReplyAction="http://tempuri.org/IAppService/BindCategoryStatusResponse")]
        CategoryStatus[] BindCategoryStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BindCategoryStatus", ReplyAction="http://tempuri.org/IAppService/BindCategoryStatusResponse")]
        System.Threading.Tasks.Task<CategoryStatus[]> BindCategoryStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveCategory", ReplyAction="http://tempuri.org/IAppService/SaveCategoryResponse")]
        string SaveCategory(CategoryViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveCategory", ReplyAction="http://tempuri.org/IAppService/SaveCategoryResponse")]
        System.Threading.Tasks.Task<string> SaveCategoryAsync(CategoryViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateCategory", ReplyAction="http://tempuri.org/IAppService/UpdateCategoryResponse")]
        string UpdateCategory(CategoryViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateCategory", ReplyAction="http://tempuri.org/IAppService/UpdateCategoryResponse")]
        System.Threading.Tasks.Task<string> UpdateCategoryAsync(CategoryViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCategory", ReplyAction="http://tempuri.org/IAppService/GetAllCategoryResponse")]
        AllCategories[] GetAllCategory(string AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllCategory", ReplyAction="http://tempuri.org/IAppService/GetAllCategoryResponse")]
        System.Threading.Tasks.Task<AllCategories[]> GetAllCategoryAsync(string AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCategoryDetailsForEdit", ReplyAction="http://tempuri.org/IAppService/GetCategoryDetailsForEditResponse")]
        CategoryViewModel GetCategoryDetailsForEdit(int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCategoryDetailsForEdit", ReplyAction="http://tempuri.org/IAppService/GetCategoryDetailsForEditResponse")]
        System.Threading.Tasks.Task<CategoryViewModel> GetCategoryDetailsForEditAsync(int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetGroupMailList", ReplyAction="http://tempuri.org/IAppService/GetGroupMailListResponse")]
        GroupMailViewModel[] GetGroupMailList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetGroupMailList", ReplyAction="http://tempuri.org/IAppService/GetGroupMailListResponse")]
        System.Threading.Tasks.Task<GroupMailViewModel[]> GetGroupMailListAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEditGroupMailList", ReplyAction="http://tempuri.org/IAppService/GetEditGroupMailListResponse")]
        GroupMailViewModel GetEditGroupMailList(int Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEditGroupMailList", ReplyAction="http://tempuri.org/IAppService/GetEditGroupMailListResponse")]
        System.Threading.Tasks.Task<GroupMailViewModel> GetEditGroupMailListAsync(int Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCenters", ReplyAction="http://tempuri.org/IAppService/GetCentersResponse")]
        JsonSelectObject[] GetCenters(string MultiCenter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCenters", ReplyAction="http://tempuri.org/IAppService/GetCentersResponse")]
        System.Threading.Tasks.Task<JsonSelectObject[]> GetCentersAsync(string MultiCenter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveGroupMail", ReplyAction="http://tempuri.org/IAppService/SaveGroupMailResponse")]
        string SaveGroupMail(GroupMailViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveGroupMail", ReplyAction="http://tempuri.org/IAppService/SaveGroupMailResponse")]
        System.Threading.Tasks.Task<string> SaveGroupMailAsync(GroupMailViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateGroupMail", ReplyAction="http://tempuri.org/IAppService/UpdateGroupMailResponse")]
        string UpdateGroupMail(GroupMailViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/UpdateGroupMail", ReplyAction="http://tempuri.org/IAppService/UpdateGroupMailResponse")]
        System.Threading.Tasks.Task<string> UpdateGroupMailAsync(GroupMailViewModel obj, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/IsActiveMailGroup", ReplyAction="http://tempuri.org/IAppService/IsActiveMailGroupResponse")]
        string IsActiveMailGroup(int Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/IsActiveMailGroup", ReplyAction="http://tempuri.org/IAppService/IsActiveMailGroupResponse")]
        System.Threading.Tasks.Task<string> IsActiveMailGroupAsync(int Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetUserRoles", ReplyAction="http://tempuri.org/IAppService/GetUserRolesResponse")]
        JsonSelectObject[] GetUserRoles(string searchText, int maxResults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetUserRoles", ReplyAction="http://tempuri.org/IAppService/GetUserRolesResponse")]
        System.Threading.Tasks.Task<JsonSelectObject[]> GetUserRolesAsync(string searchText, int maxResults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetallCatRequiredField", ReplyAction="http://tempuri.org/IAppService/GetallCatRequiredFieldResponse")]
        RequiredFieldList[] GetallCatRequiredField(int catId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetallCatRequiredField", ReplyAction="http://tempuri.org/IAppService/GetallCatRequiredFieldResponse")]
        System.Threading.Tasks.Task<RequiredFieldList[]> GetallCatRequiredFieldAsync(int catId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStaffRequisition", ReplyAction="http://tempuri.org/IAppService/GetStaffRequisitionResponse")]
        string GetStaffRequisition(string UserId, string CenterId, string fromdate, string todate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetStaffRequisition", ReplyAction="http://tempuri.org/IAppService/GetStaffRequisitionResponse")]
        System.Threading.Tasks.Task<string> GetStaffRequisitionAsync(string UserId, string CenterId, string fromdate, string todate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveNote", ReplyAction="http://tempuri.org/IAppService/SaveNoteResponse")]
        string SaveNote(int TicketId, string note, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveNote", ReplyAction="http://tempuri.org/IAppService/SaveNoteResponse")]
        System.Threading.Tasks.Task<string> SaveNoteAsync(int TicketId, string note, string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveOnHold", ReplyAction="http://tempuri.org/IAppService/SaveOnHoldResponse")]
        string SaveOnHold(OnHoldModel obj, int issuetype, string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveOnHold", ReplyAction="http://tempuri.org/IAppService/SaveOnHoldResponse")]
        System.Threading.Tasks.Task<string> SaveOnHoldAsync(OnHoldModel obj, int issuetype, string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveAssignWork", ReplyAction="http://tempuri.org/IAppService/SaveAssignWorkResponse")]
        string SaveAssignWork(
                    System.DateTime date, 
                    string mailid, 
                    int TicketId, 
                    string Comment, 
                    string UserId, 
                    string ControllerName, 
                    string actinon, 
                    string CreatedBy, 
                    string Name, 
                    int RoleId, 
                    string CenterId, 
                    int issuetype, 
                    int OType, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveAssignWork", ReplyAction="http://tempuri.org/IAppService/SaveAssignWorkResponse")]
        System.Threading.Tasks.Task<string> SaveAssignWorkAsync(
                    System.DateTime date, 
                    string mailid, 
                    int TicketId, 
                    string Comment, 
                    string UserId, 
                    string ControllerName, 
                    string actinon, 
                    string CreatedBy, 
                    string Name, 
                    int RoleId, 
                    string CenterId, 
                    int issuetype, 
                    int OType, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ConfirmationWarnaing", ReplyAction="http://tempuri.org/IAppService/ConfirmationWarnaingResponse")]
        ConfirmationWarnaing[] ConfirmationWarnaing(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ConfirmationWarnaing", ReplyAction="http://tempuri.org/IAppService/ConfirmationWarnaingResponse")]
        System.Threading.Tasks.Task<ConfirmationWarnaing[]> ConfirmationWarnaingAsync(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEmployeeCenterWise", ReplyAction="http://tempuri.org/IAppService/GetEmployeeCenterWiseResponse")]
        BindCenterwiseEmployee[] GetEmployeeCenterWise(string centerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetEmployeeCenterWise", ReplyAction="http://tempuri.org/IAppService/GetEmployeeCenterWiseResponse")]
        System.Threading.Tasks.Task<BindCenterwiseEmployee[]> GetEmployeeCenterWiseAsync(string centerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveAndRectifyTicket", ReplyAction="http://tempuri.org/IAppService/SaveAndRectifyTicketResponse")]
        string SaveAndRectifyTicket(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string Remarks, 
                    bool ManulRectification, 
                    bool IsSystem, 
                    int isssuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveAndRectifyTicket", ReplyAction="http://tempuri.org/IAppService/SaveAndRectifyTicketResponse")]
        System.Threading.Tasks.Task<string> SaveAndRectifyTicketAsync(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string Remarks, 
                    bool ManulRectification, 
                    bool IsSystem, 
                    int isssuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/NotSatisfyTicketRequest", ReplyAction="http://tempuri.org/IAppService/NotSatisfyTicketRequestResponse")]
        string NotSatisfyTicketRequest(
                    int TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/NotSatisfyTicketRequest", ReplyAction="http://tempuri.org/IAppService/NotSatisfyTicketRequestResponse")]
        System.Threading.Tasks.Task<string> NotSatisfyTicketRequestAsync(
                    int TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetOwnershipType", ReplyAction="http://tempuri.org/IAppService/GetOwnershipTypeResponse")]
        OwnerShipTypevm[] GetOwnershipType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetOwnershipType", ReplyAction="http://tempuri.org/IAppService/GetOwnershipTypeResponse")]
        System.Threading.Tasks.Task<OwnerShipTypevm[]> GetOwnershipTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/AddRectifierhierarchy", ReplyAction="http://tempuri.org/IAppService/AddRectifierhierarchyResponse")]
        int AddRectifierhierarchy(int Appid, int CategoryId, string EmpId, int Level, int SLA, string Createdby, int Ownershiptype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/AddRectifierhierarchy", ReplyAction="http://tempuri.org/IAppService/AddRectifierhierarchyResponse")]
        System.Threading.Tasks.Task<int> AddRectifierhierarchyAsync(int Appid, int CategoryId, string EmpId, int Level, int SLA, string Createdby, int Ownershiptype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRectifierhierarchy", ReplyAction="http://tempuri.org/IAppService/GetRectifierhierarchyResponse")]
        Rectifierhierarchyvm[] GetRectifierhierarchy(int Appid, int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetRectifierhierarchy", ReplyAction="http://tempuri.org/IAppService/GetRectifierhierarchyResponse")]
        System.Threading.Tasks.Task<Rectifierhierarchyvm[]> GetRectifierhierarchyAsync(int Appid, int CategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BulkConfirmation", ReplyAction="http://tempuri.org/IAppService/BulkConfirmationResponse")]
        string BulkConfirmation(
                    string TicketId, 
                    string AppId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    int useraction, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BulkConfirmation", ReplyAction="http://tempuri.org/IAppService/BulkConfirmationResponse")]
        System.Threading.Tasks.Task<string> BulkConfirmationAsync(
                    string TicketId, 
                    string AppId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    int useraction, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BulkCancelTicketRequest", ReplyAction="http://tempuri.org/IAppService/BulkCancelTicketRequestResponse")]
        string BulkCancelTicketRequest(
                    string TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/BulkCancelTicketRequest", ReplyAction="http://tempuri.org/IAppService/BulkCancelTicketRequestResponse")]
        System.Threading.Tasks.Task<string> BulkCancelTicketRequestAsync(
                    string TicketId, 
                    string Comment, 
                    string Controller, 
                    string ActionName, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/EmployeeDetailsCenterWise", ReplyAction="http://tempuri.org/IAppService/EmployeeDetailsCenterWiseResponse")]
        EmployeeList[] EmployeeDetailsCenterWise(string centerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/EmployeeDetailsCenterWise", ReplyAction="http://tempuri.org/IAppService/EmployeeDetailsCenterWiseResponse")]
        System.Threading.Tasks.Task<EmployeeList[]> EmployeeDetailsCenterWiseAsync(string centerid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Issuetype", ReplyAction="http://tempuri.org/IAppService/IssuetypeResponse")]
        IssystemIssueVm[] Issuetype();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/Issuetype", ReplyAction="http://tempuri.org/IAppService/IssuetypeResponse")]
        System.Threading.Tasks.Task<IssystemIssueVm[]> IssuetypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetNotes", ReplyAction="http://tempuri.org/IAppService/GetNotesResponse")]
        TicketNoteDetails[] GetNotes(string UserId, int TicketId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetNotes", ReplyAction="http://tempuri.org/IAppService/GetNotesResponse")]
        System.Threading.Tasks.Task<TicketNoteDetails[]> GetNotesAsync(string UserId, int TicketId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetForwardDetails", ReplyAction="http://tempuri.org/IAppService/GetForwardDetailsResponse")]
        HelpDeskForwardDetails[] GetForwardDetails(int TicketID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetForwardDetails", ReplyAction="http://tempuri.org/IAppService/GetForwardDetailsResponse")]
        System.Threading.Tasks.Task<HelpDeskForwardDetails[]> GetForwardDetailsAsync(int TicketID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicketnew", ReplyAction="http://tempuri.org/IAppService/SaveTicketnewResponse")]
        string SaveTicketnew(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/SaveTicketnew", ReplyAction="http://tempuri.org/IAppService/SaveTicketnewResponse")]
        System.Threading.Tasks.Task<string> SaveTicketnewAsync(
                    TickeInsertModelApp obj, 
                    int RoleId, 
                    string Name, 
                    string UserName, 
                    string UserID, 
                    string CenterId, 
                    string Controller, 
                    string ActionName, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCategoriesMendatoryAttachment", ReplyAction="http://tempuri.org/IAppService/GetCategoriesMendatoryAttachmentResponse")]
        BindCategoryDropdown[] GetCategoriesMendatoryAttachment();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCategoriesMendatoryAttachment", ReplyAction="http://tempuri.org/IAppService/GetCategoriesMendatoryAttachmentResponse")]
        System.Threading.Tasks.Task<BindCategoryDropdown[]> GetCategoriesMendatoryAttachmentAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketCount", ReplyAction="http://tempuri.org/IAppService/GetTicketCountResponse")]
        int GetTicketCount(string Application, System.DateTime DateFrom, System.DateTime DateTo, int Status, string CenterID, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetTicketCount", ReplyAction="http://tempuri.org/IAppService/GetTicketCountResponse")]
        System.Threading.Tasks.Task<int> GetTicketCountAsync(string Application, System.DateTime DateFrom, System.DateTime DateTo, int Status, string CenterID, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCheckForApprover", ReplyAction="http://tempuri.org/IAppService/GetCheckForApproverResponse")]
        string GetCheckForApprover(int TicketId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetCheckForApprover", ReplyAction="http://tempuri.org/IAppService/GetCheckForApproverResponse")]
        System.Threading.Tasks.Task<string> GetCheckForApproverAsync(int TicketId, string UserId, int RoleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApprovedDisapproveTicket_New", ReplyAction="http://tempuri.org/IAppService/ApprovedDisapproveTicket_NewResponse")]
        string ApprovedDisapproveTicket_New(
                    int TicketId, 
                    string MultiCenterId, 
                    string CenterId, 
                    int RoleId, 
                    string UserId, 
                    string type, 
                    string Controller, 
                    string ActionName, 
                    string Name, 
                    string UserName, 
                    [System.ServiceModel.MessageParameterAttribute(Name="UserID")] string UserID1, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/ApprovedDisapproveTicket_New", ReplyAction="http://tempuri.org/IAppService/ApprovedDisapproveTicket_NewResponse")]
        System.Threading.Tasks.Task<string> ApprovedDisapproveTicket_NewAsync(
                    int TicketId, 
                    string MultiCenterId, 
                    string CenterId, 
                    int RoleId, 
                    string UserId, 
                    string type, 
                    string Controller, 
                    string ActionName, 
                    string Name, 
                    string UserName, 
                    [System.ServiceModel.MessageParameterAttribute(Name="UserID")] string UserID1, 
                    int issuetype, 
                    string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDefaultFilter", ReplyAction="http://tempuri.org/IAppService/GetDefaultFilterResponse")]
        DefultFilter GetDefaultFilter(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetDefaultFilter", ReplyAction="http://tempuri.org/IAppService/GetDefaultFilterResponse")]
        System.Threading.Tasks.Task<DefultFilter> GetDefaultFilterAsync(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/AddUpdateDefaultFilter", ReplyAction="http://tempuri.org/IAppService/AddUpdateDefaultFilterResponse")]
        int AddUpdateDefaultFilter(string UserID, bool Isactive, string CenterID, string Createdby, string AppId, int StatusID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/AddUpdateDefaultFilter", ReplyAction="http://tempuri.org/IAppService/AddUpdateDefaultFilterResponse")]
        System.Threading.Tasks.Task<int> AddUpdateDefaultFilterAsync(string UserID, bool Isactive, string CenterID, string Createdby, string AppId, int StatusID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllProcedure", ReplyAction="http://tempuri.org/IAppService/GetAllProcedureResponse")]
        AllProcedure[] GetAllProcedure();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/GetAllProcedure", ReplyAction="http://tempuri.org/IAppService/GetAllProcedureResponse")]
        System.Threading.Tasks.Task<AllProcedure[]> GetAllProcedureAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/RequiredfieldsValidation", ReplyAction="http://tempuri.org/IAppService/RequiredfieldsValidationResponse")]
        bool RequiredfieldsValidation(string fieldname, string fieldvalue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAppService/RequiredfieldsValidation", ReplyAction="http://tempuri.org/IAppService/RequiredfieldsValidationResponse")]
        System.Threading.Tasks.Task<bool> RequiredfieldsValidationAsync(string fieldname, string fieldvalue);
    }
}
