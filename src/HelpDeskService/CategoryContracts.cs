/*
 * Declares the data contract classes that carry help desk category settings between this program
 * and a service, using DataContractSerializer. CategoryViewModel is the aggregate: it holds scalar
 * category settings plus arrays of ApproverLevelAddvm, MailPriorityLevel, OwnershipLevelAddvm and
 * RequiredFieldList, and one CategoryRectifierMailId. The five classes defined here follow one
 * pattern: private backing fields, [DataMember] properties whose setters store the value and raise
 * PropertyChanged only when it differs, and an ExtensionData slot that keeps members the contract
 * does not map. Each instance raises its own change events, so a change inside a nested object is
 * not reported by the object that holds it.
 */
namespace IxriDor.HelpDeskService {
    /// <summary>
    /// Wire shape of a category type, an int identifier paired with a string; the DataContract Name
    /// fixes the element name the serializer reads and writes, whatever this class is called
    /// locally.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CategoryStatus", Namespace="http://schemas.datacontract.org/2004/07/LDMS.HelpDeskData.Model")]
    [global::System.SerializableAttribute()]
    public class CategoryStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Filled by DataContractSerializer with elements it cannot map to a member.
        /// [NonSerialized] keeps it out of [Serializable] binary serialization, so that path drops
        /// such unknown data.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// [OptionalField] lets binary deserialization accept a stream that lacks this field
        /// instead of failing; the field then stays null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryTypeField;
        
        /// <summary>
        /// When absent from the input, this int stays at its default of 0, which cannot be told
        /// apart from an explicit 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryTypeIdField;
        
        /// <summary>
        /// Implements IExtensibleDataObject, so unknown elements read in are written back out when
        /// the same instance is serialized again. The setter raises no change event, and
        /// Browsable(false) hides the property from property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// [DataMember] sits on the property rather than the field, so the serialized member name
        /// comes from the property and the serializer reads and writes through the getter and
        /// setter.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CategoryType {
            get {
                return this.CategoryTypeField;
            }
            set {
                // Compares references, not contents: assigning the same string instance is
                // ignored, while a different instance with equal text still stores it and raises
                // the event.
                if ((object.ReferenceEquals(this.CategoryTypeField, value) != true)) {
                    this.CategoryTypeField = value;
                    this.RaisePropertyChanged("CategoryType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CategoryTypeId {
            get {
                return this.CategoryTypeIdField;
            }
            set {
                // Value comparison for int: setting 7 over 7 does nothing; setting 8 over 7 stores
                // it and raises "CategoryTypeId".
                if ((this.CategoryTypeIdField.Equals(value) != true)) {
                    this.CategoryTypeIdField = value;
                    this.RaisePropertyChanged("CategoryTypeId");
                }
            }
        }

        /// <summary>
        /// Subscribers receive the property name as a string literal, so renaming a property
        /// without also changing its literal leaves listeners watching the old name.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate into a local before the null test, so a subscriber removed on
        /// another thread between the test and the call cannot cause a null dereference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // Null when nothing is subscribed; setters may then run with no listeners and nothing
            // is raised.
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Full category definition: identity and names, flags, a procedure pair, an SLA, and
    /// collections of approver levels, mail priority levels, ownership levels and required fields,
    /// plus one rectifier mail record.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CategoryViewModel", Namespace="http://schemas.datacontract.org/2004/07/LDMS.HelpDeskData.Model")]
    [global::System.SerializableAttribute()]
    public class CategoryViewModel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds elements from the input this contract does not declare; excluded from binary
        /// serialization by [NonSerialized].
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppNameField;
        
        /// <summary>
        /// Array reference only; the setter never copies it, so caller and this object share the
        /// same elements.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IxriDor.HelpDeskService.ApproverLevelAddvm[] ApproverLevelAddField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApproverRoleIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CatTypeNameField;
        
        /// <summary>
        /// Plain int, so an absent CategoryId reads as 0, while CategoryTypeId below is nullable
        /// and can stay null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CategoryIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryNameField;
        
        /// <summary>
        /// Nullable: a missing value stays null rather than 0, and callers must check HasValue
        /// before reading Value.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CategoryTypeIdField;
        
        /// <summary>
        /// Tri-state flag: null, true or false; treating null as false or true is up to whoever
        /// reads it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsActiveField;
        
        /// <summary>
        /// Unlike the neighbouring nullable flags, IsAttachment has no null state and defaults to
        /// false when absent.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAttachmentField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsRectifiedbyApproverField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsTemplatedField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsValidationRequiredField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IxriDor.HelpDeskService.MailPriorityLevel[] MailPriorityField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IxriDor.HelpDeskService.OwnershipLevelAddvm[] OwnershipLevelAddField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcedurevalueField;
        
        /// <summary>
        /// A single nested object, not an array; it may be null when the input carries no such
        /// element.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IxriDor.HelpDeskService.CategoryRectifierMailId RectifierMailIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IxriDor.HelpDeskService.RequiredFieldList[] RequiredFieldListField;
        
        /// <summary>
        /// Nullable int with no unit stated in this code; null means no value was supplied.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SLAField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValidationProcedureField;
        
        /// <summary>
        /// Same round-trip slot as the other classes; assigning it raises no PropertyChanged event.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AppId {
            get {
                return this.AppIdField;
            }
            set {
                if ((object.ReferenceEquals(this.AppIdField, value) != true)) {
                    this.AppIdField = value;
                    this.RaisePropertyChanged("AppId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AppName {
            get {
                return this.AppNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AppNameField, value) != true)) {
                    this.AppNameField = value;
                    this.RaisePropertyChanged("AppName");
                }
            }
        }
        
        /// <summary>
        /// Replacing the array raises "ApproverLevelAdd"; writing into an element of the existing
        /// array leaves the reference the same and raises nothing here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IxriDor.HelpDeskService.ApproverLevelAddvm[] ApproverLevelAdd {
            get {
                return this.ApproverLevelAddField;
            }
            set {
                // Reference test: assigning a new array with identical contents still counts as a
                // change and raises the event.
                if ((object.ReferenceEquals(this.ApproverLevelAddField, value) != true)) {
                    this.ApproverLevelAddField = value;
                    this.RaisePropertyChanged("ApproverLevelAdd");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ApproverRoleId {
            get {
                return this.ApproverRoleIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ApproverRoleIdField, value) != true)) {
                    this.ApproverRoleIdField = value;
                    this.RaisePropertyChanged("ApproverRoleId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CatTypeName {
            get {
                return this.CatTypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CatTypeNameField, value) != true)) {
                    this.CatTypeNameField = value;
                    this.RaisePropertyChanged("CatTypeName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CategoryId {
            get {
                return this.CategoryIdField;
            }
            set {
                // Value comparison on int; setting the current id again is a no-op with no event.
                if ((this.CategoryIdField.Equals(value) != true)) {
                    this.CategoryIdField = value;
                    this.RaisePropertyChanged("CategoryId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CategoryName {
            get {
                return this.CategoryNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryNameField, value) != true)) {
                    this.CategoryNameField = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CategoryTypeId {
            get {
                return this.CategoryTypeIdField;
            }
            set {
                // Nullable<int>.Equals treats two nulls as equal and a null and a value as
                // different: null to null raises nothing, null to 5 raises "CategoryTypeId", and 5
                // to null raises it too.
                if ((this.CategoryTypeIdField.Equals(value) != true)) {
                    this.CategoryTypeIdField = value;
                    this.RaisePropertyChanged("CategoryTypeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsActive {
            get {
                return this.IsActiveField;
            }
            set {
                // Same nullable comparison for bool: moving from null to false counts as a change
                // even though false is the nullable's default value.
                if ((this.IsActiveField.Equals(value) != true)) {
                    this.IsActiveField = value;
                    this.RaisePropertyChanged("IsActive");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAttachment {
            get {
                return this.IsAttachmentField;
            }
            set {
                // Plain bool comparison; only a real flip between true and false raises
                // "IsAttachment".
                if ((this.IsAttachmentField.Equals(value) != true)) {
                    this.IsAttachmentField = value;
                    this.RaisePropertyChanged("IsAttachment");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsRectifiedbyApprover {
            get {
                return this.IsRectifiedbyApproverField;
            }
            set {
                if ((this.IsRectifiedbyApproverField.Equals(value) != true)) {
                    this.IsRectifiedbyApproverField = value;
                    this.RaisePropertyChanged("IsRectifiedbyApprover");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsTemplated {
            get {
                return this.IsTemplatedField;
            }
            set {
                if ((this.IsTemplatedField.Equals(value) != true)) {
                    this.IsTemplatedField = value;
                    this.RaisePropertyChanged("IsTemplated");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsValidationRequired {
            get {
                return this.IsValidationRequiredField;
            }
            set {
                if ((this.IsValidationRequiredField.Equals(value) != true)) {
                    this.IsValidationRequiredField = value;
                    this.RaisePropertyChanged("IsValidationRequired");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IxriDor.HelpDeskService.MailPriorityLevel[] MailPriority {
            get {
                return this.MailPriorityField;
            }
            set {
                // Reference test on the array; the contents of the old and new arrays are never
                // compared.
                if ((object.ReferenceEquals(this.MailPriorityField, value) != true)) {
                    this.MailPriorityField = value;
                    this.RaisePropertyChanged("MailPriority");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IxriDor.HelpDeskService.OwnershipLevelAddvm[] OwnershipLevelAdd {
            get {
                return this.OwnershipLevelAddField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnershipLevelAddField, value) != true)) {
                    this.OwnershipLevelAddField = value;
                    this.RaisePropertyChanged("OwnershipLevelAdd");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Procedurevalue {
            get {
                return this.ProcedurevalueField;
            }
            set {
                // Reference test: an equal string from a different instance still raises
                // "Procedurevalue".
                if ((object.ReferenceEquals(this.ProcedurevalueField, value) != true)) {
                    this.ProcedurevalueField = value;
                    this.RaisePropertyChanged("Procedurevalue");
                }
            }
        }
        
        /// <summary>
        /// Edits to MailTo or MailCC on the nested object raise PropertyChanged on that object
        /// only; listeners on this view model hear only when the whole reference is replaced.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IxriDor.HelpDeskService.CategoryRectifierMailId RectifierMailId {
            get {
                return this.RectifierMailIdField;
            }
            set {
                if ((object.ReferenceEquals(this.RectifierMailIdField, value) != true)) {
                    this.RectifierMailIdField = value;
                    this.RaisePropertyChanged("RectifierMailId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IxriDor.HelpDeskService.RequiredFieldList[] RequiredFieldList {
            get {
                return this.RequiredFieldListField;
            }
            set {
                // Replacing the list raises "RequiredFieldList"; changing the existing elements
                // does not.
                if ((object.ReferenceEquals(this.RequiredFieldListField, value) != true)) {
                    this.RequiredFieldListField = value;
                    this.RaisePropertyChanged("RequiredFieldList");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SLA {
            get {
                return this.SLAField;
            }
            set {
                // Nullable comparison: 30 over 30 is ignored, 30 over null or null over 30 raises
                // "SLA".
                if ((this.SLAField.Equals(value) != true)) {
                    this.SLAField = value;
                    this.RaisePropertyChanged("SLA");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ValidationProcedure {
            get {
                return this.ValidationProcedureField;
            }
            set {
                if ((object.ReferenceEquals(this.ValidationProcedureField, value) != true)) {
                    this.ValidationProcedureField = value;
                    this.RaisePropertyChanged("ValidationProcedure");
                }
            }
        }

        /// <summary>
        /// Declared per instance; each class here has its own event and its own
        /// RaisePropertyChanged, with no shared base type.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same local-copy pattern as the other classes, so raising the event is not disturbed by a
        /// concurrent unsubscribe after the null test.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Three strings used as the single rectifier mail record on CategoryViewModel; any of them may
    /// be null when absent from the input.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CategoryRectifierMailId", Namespace="http://schemas.datacontract.org/2004/07/LDMS.HelpDeskData.Model")]
    [global::System.SerializableAttribute()]
    public class CategoryRectifierMailId : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Unknown elements from the input land here and are written back only by
        /// DataContractSerializer, not by binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailCCField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailToField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AppId {
            get {
                return this.AppIdField;
            }
            set {
                // Reference comparison, as in every string setter in this file.
                if ((object.ReferenceEquals(this.AppIdField, value) != true)) {
                    this.AppIdField = value;
                    this.RaisePropertyChanged("AppId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MailCC {
            get {
                return this.MailCCField;
            }
            set {
                // Stored exactly as given; this class does no parsing or splitting of the string.
                if ((object.ReferenceEquals(this.MailCCField, value) != true)) {
                    this.MailCCField = value;
                    this.RaisePropertyChanged("MailCC");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MailTo {
            get {
                return this.MailToField;
            }
            set {
                // A null or a new string instance counts as a change; the same instance assigned
                // again raises nothing.
                if ((object.ReferenceEquals(this.MailToField, value) != true)) {
                    this.MailToField = value;
                    this.RaisePropertyChanged("MailTo");
                }
            }
        }

        /// <summary>
        /// Subscribers here are not told about changes through CategoryViewModel, which only
        /// reports replacement of this whole object.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the handler first so the null test and the invoke use the same delegate.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// One approver level entry: four ints and a string Level. The int members default to 0 when
    /// missing from the input, so 0 cannot be told apart from an omitted value.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ApproverLevelAddvm", Namespace="http://schemas.datacontract.org/2004/07/LDMS.HelpDeskData.Model")]
    [global::System.SerializableAttribute()]
    public class ApproverLevelAddvm : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// [NonSerialized] keeps this extension data out of binary serialization; only
        /// DataContractSerializer round-trips it.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BehaviourIdField;
        
        /// <summary>
        /// A string here, whereas MailPriorityLevel declares Level as a nullable int; code that
        /// copies between the two has to convert.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LevelField;
        
        /// <summary>
        /// Int here, whereas MailPriorityLevel.RoleId and CategoryViewModel.ApproverRoleId are
        /// strings.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RoleIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ScopeIdField;
        
        /// <summary>
        /// Plain int named Sla, unlike the nullable SLA members of CategoryViewModel and
        /// MailPriorityLevel; an absent value reads as 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SlaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int BehaviourId {
            get {
                return this.BehaviourIdField;
            }
            set {
                // Value comparison on int; assigning the stored number again raises no event.
                if ((this.BehaviourIdField.Equals(value) != true)) {
                    this.BehaviourIdField = value;
                    this.RaisePropertyChanged("BehaviourId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Level {
            get {
                return this.LevelField;
            }
            set {
                // Reference comparison on the string Level; an equal string from another instance
                // still raises "Level".
                if ((object.ReferenceEquals(this.LevelField, value) != true)) {
                    this.LevelField = value;
                    this.RaisePropertyChanged("Level");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RoleId {
            get {
                return this.RoleIdField;
            }
            set {
                if ((this.RoleIdField.Equals(value) != true)) {
                    this.RoleIdField = value;
                    this.RaisePropertyChanged("RoleId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ScopeId {
            get {
                return this.ScopeIdField;
            }
            set {
                // Only a different number is stored and reported; the range of values is not
                // checked here.
                if ((this.ScopeIdField.Equals(value) != true)) {
                    this.ScopeIdField = value;
                    this.RaisePropertyChanged("ScopeId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Sla {
            get {
                return this.SlaField;
            }
            set {
                // Values are not checked; negative or zero values are stored like any other.
                if ((this.SlaField.Equals(value) != true)) {
                    this.SlaField = value;
                    this.RaisePropertyChanged("Sla");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raising the event is skipped when there are no subscribers, since the copied delegate is
        /// then null.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// One mail priority level entry whose numeric members are all nullable, so null marks a value
    /// that was not supplied, unlike the zero defaults in ApproverLevelAddvm.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="MailPriorityLevel", Namespace="http://schemas.datacontract.org/2004/07/LDMS.HelpDeskData.Model")]
    [global::System.SerializableAttribute()]
    public class MailPriorityLevel : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds unmapped elements for later reserialization through DataContractSerializer;
        /// excluded by [NonSerialized] from binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Nullable here while CategoryViewModel.CategoryId is a plain int; null means no category
        /// id was supplied.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CategoryIdField;
        
        /// <summary>
        /// Free string with no format enforced in this class; null when absent.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        /// <summary>
        /// Nullable id: null and 0 are distinct values for this property.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> IDField;
        
        /// <summary>
        /// Nullable int Level, in contrast to the string Level of ApproverLevelAddvm.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> LevelField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoleIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SLAField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CategoryId {
            get {
                return this.CategoryIdField;
            }
            set {
                // Nullable comparison: null to 3 raises "CategoryId", and 3 to 3 raises nothing.
                if ((this.CategoryIdField.Equals(value) != true)) {
                    this.CategoryIdField = value;
                    this.RaisePropertyChanged("CategoryId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ID {
            get {
                return this.IDField;
            }
            set {
                // Changing null to 0 counts as a change and raises "ID", because a null nullable
                // is not equal to 0.
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Level {
            get {
                return this.LevelField;
            }
            set {
                // Same nullable rule: null and a number differ, two nulls are equal.
                if ((this.LevelField.Equals(value) != true)) {
                    this.LevelField = value;
                    this.RaisePropertyChanged("Level");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RoleId {
            get {
                return this.RoleIdField;
            }
            set {
                // Reference comparison, as for every string setter in this file.
                if ((object.ReferenceEquals(this.RoleIdField, value) != true)) {
                    this.RoleIdField = value;
                    this.RaisePropertyChanged("RoleId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SLA {
            get {
                return this.SLAField;
            }
            set {
                // Nullable comparison; assigning null when the value is already null raises no
                // event.
                if ((this.SLAField.Equals(value) != true)) {
                    this.SLAField = value;
                    this.RaisePropertyChanged("SLA");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same local-copy pattern as the other classes, so a handler removed after the null test
        /// is still invoked once rather than causing a null dereference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
