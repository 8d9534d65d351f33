// Data contracts named by the help-desk service contract (IAppService). Only those Util/HelpDesk.cs
// touches carry members; the others exist so the contract compiles.
namespace IxriDor.HelpDeskService {
    using System.Runtime.Serialization;

    [DataContract(Name="FieldList", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class FieldList { [DataMember] public short Id { get; set; } [DataMember] public string Value { get; set; } [DataMember] public string FilePath { get; set; } }
    [DataContract(Name="RequiredFieldList", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class RequiredFieldList { [DataMember] public int ID { get; set; } [DataMember] public int OrderId { get; set; } [DataMember] public string RequiredName { get; set; } }
    [DataContract(Name="TickeInsertModelApp", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TickeInsertModelApp {
        /// <summary>
        /// DataMember sets no Name, so the wire name is the property name, and renaming any
        /// property here breaks matching with the service's schema.
        /// </summary>
        [DataMember] public string AppId { get; set; }
        /// <summary>
        /// IsRequired defaults to false, so a message without AppName still deserializes and leaves
        /// the property null.
        /// </summary>
        [DataMember] public string AppName { get; set; }
        /// <summary>
        /// CategoryId is an int, so an absent element yields 0. Because EmitDefaultValue defaults
        /// to true, a 0 is still sent, and absent and zero cannot be told apart on receipt.
        /// </summary>
        [DataMember] public int CategoryId { get; set; }
        /// <summary>
        /// A null string is still written, as a nil element, because EmitDefaultValue defaults to
        /// true.
        /// </summary>
        [DataMember] public string CategoryName { get; set; }
        /// <summary>
        /// CenterId is a string while CategoryId, StatusId, TicketId and SeverityId are ints. Each
        /// member's type must match the service's schema, or deserialization fails on one side.
        /// </summary>
        [DataMember] public string CenterId { get; set; }
        /// <summary>
        /// centerList starts with a lowercase letter, and wire names are case-sensitive, so it must
        /// keep this exact spelling to match.
        /// </summary>
        [DataMember] public string centerList { get; set; }
        /// <summary>
        /// CenterName and CenterId travel as separate members, and the contract does not tie them
        /// together.
        /// </summary>
        [DataMember] public string CenterName { get; set; }
        [DataMember] public string Createdby { get; set; }
        [DataMember] public string CreatedbyName { get; set; }
        /// <summary>
        /// CreatedDate is a string, so it passes through unparsed, with no date format conversion
        /// or time-zone shift.
        /// </summary>
        [DataMember] public string CreatedDate { get; set; }
        /// <summary>
        /// Descriptions and HtmlDescriptions are independent strings, and filling one does not fill
        /// the other.
        /// </summary>
        [DataMember] public string Descriptions { get; set; }
        /// <summary>
        /// The XML writer escapes markup in HtmlDescriptions and restores it on reading, so angle
        /// brackets round-trip unchanged.
        /// </summary>
        [DataMember] public string HtmlDescriptions { get; set; }
        /// <summary>
        /// No member sets an Order, so the serializer writes them in alphabetical order rather than
        /// declared order, and reordering these lines changes nothing on the wire.
        /// </summary>
        [DataMember] public int StatusId { get; set; }
        [DataMember] public int TicketId { get; set; }
        [DataMember] public string Title { get; set; }
        /// <summary>
        /// SeverityId, like the other int ids, cannot be null, so an unset value goes out as 0, the
        /// same as an explicit 0.
        /// </summary>
        [DataMember] public int SeverityId { get; set; }
        /// <summary>
        /// This property shares its name with its element type, FieldList. A null array is written
        /// as a nil element and an empty array as an empty element, so the two differ on the wire.
        /// </summary>
        [DataMember] public FieldList[] FieldList { get; set; }
        /// <summary>
        /// FileLocation is a plain string, separate from the FilePath that each FieldList entry
        /// carries.
        /// </summary>
        [DataMember] public string FileLocation { get; set; }
    }
    [DataContract(Name="AllCategories", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class AllCategories { }
    [DataContract(Name="AllProcedure", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class AllProcedure { }
    [DataContract(Name="AppMenusViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class AppMenusViewModel { }
    [DataContract(Name="AppUpdatesVm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class AppUpdatesVm { }
    [DataContract(Name="BindApplicationName", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class BindApplicationName { }
    [DataContract(Name="BindCategoryDropdown", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class BindCategoryDropdown { }
    [DataContract(Name="BindCenterName", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class BindCenterName { }
    [DataContract(Name="BindCenterwiseEmployee", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class BindCenterwiseEmployee { }
    [DataContract(Name="BoardViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class BoardViewModel { }
    [DataContract(Name="CalritroTicketDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CalritroTicketDetails { }
    [DataContract(Name="CategoryRequiredFieldViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CategoryRequiredFieldViewModel { }
    [DataContract(Name="CircularViewModel1", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CircularViewModel1 { }
    [DataContract(Name="CircularViewmodel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CircularViewmodel { }
    [DataContract(Name="ComboBoxViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class ComboBoxViewModel { }
    [DataContract(Name="CommentReplyInsert", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CommentReplyInsert { }
    [DataContract(Name="CommentReplyModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CommentReplyModel { }
    [DataContract(Name="ConfirmationWarnaing", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class ConfirmationWarnaing { }
    [DataContract(Name="CrsAllCrsDetailVM", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CrsAllCrsDetailVM { }
    [DataContract(Name="CrsFeeDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CrsFeeDetails { }
    [DataContract(Name="CrsMasterViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class CrsMasterViewModel { }
    [DataContract(Name="DefultFilter", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class DefultFilter { }
    [DataContract(Name="DepositEvalViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class DepositEvalViewModel { }
    [DataContract(Name="DepositViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class DepositViewModel { }
    [DataContract(Name="DisplayReferenceTicket", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class DisplayReferenceTicket { }
    [DataContract(Name="EmployeeList", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class EmployeeList { }
    [DataContract(Name="FeeReceiptVm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class FeeReceiptVm { }
    [DataContract(Name="GroupMailViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class GroupMailViewModel { }
    [DataContract(Name="HelpDeskForwardDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class HelpDeskForwardDetails { }
    [DataContract(Name="HelpDeskViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class HelpDeskViewModel { }
    [DataContract(Name="IssystemIssueVm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class IssystemIssueVm { }
    [DataContract(Name="JsonSelectObject", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class JsonSelectObject { }
    [DataContract(Name="NotificationViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class NotificationViewModel { }
    [DataContract(Name="OnHoldModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class OnHoldModel { }
    [DataContract(Name="OwnerShipTypevm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class OwnerShipTypevm { }
    [DataContract(Name="OwnershipLevelAddvm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class OwnershipLevelAddvm { }
    [DataContract(Name="PayModeTypesViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class PayModeTypesViewModel { }
    [DataContract(Name="Rectifierhierarchyvm", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class Rectifierhierarchyvm { }
    [DataContract(Name="Roles", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class Roles { }
    [DataContract(Name="Severity", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class Severity { }
    [DataContract(Name="Status", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class Status { }
    [DataContract(Name="StdRecptSummaryVM", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class StdRecptSummaryVM { }
    [DataContract(Name="StreamViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class StreamViewModel { }
    [DataContract(Name="StudentDetailDC", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class StudentDetailDC { }
    [DataContract(Name="StudentSummary", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class StudentSummary { }
    [DataContract(Name="SummaryOfTodayViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class SummaryOfTodayViewModel { }
    [DataContract(Name="TickectAppDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TickectAppDetails { }
    [DataContract(Name="TicketNoteDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TicketNoteDetails { }
    [DataContract(Name="TicketStatusViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TicketStatusViewModel { }
    [DataContract(Name="TicketsList", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TicketsList { }
    [DataContract(Name="TranslideFieldsComboViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class TranslideFieldsComboViewModel { }
    [DataContract(Name="USP_DisplayCircularDetails_APP_Result", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class USP_DisplayCircularDetails_APP_Result { }
    [DataContract(Name="UserCentersViewModel", Namespace="http://schemas.datacontract.org/2004/07/WcfAppService.Model")] public partial class UserCentersViewModel { }
}
