// Proxy for the ERP component interface CI_AES_ATM_INTG_COM_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_ATM_INTG_COM_CI_URL.
namespace IxriDor.AutoMationFeeReceipt {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_ATM_INTG_COM_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_ATM_INTG_COM_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_ATM_INTG_COM_CI : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint comes from ERP_CI_AES_ATM_INTG_COM_CI_URL when the proxy is constructed.
        /// The create call is the only operation mapped on this proxy.
        /// </summary>
        public CI_AES_ATM_INTG_COM_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_ATM_INTG_COM_CI_URL"]; }

        /// <summary>
        /// This is the SOAPAction of the create call. Bare literal style sends the request object
        /// as the sole body element, named and namespaced by the parameter attribute.
        /// </summary>
        [SoapDocumentMethod("CI_AES_ATM_INTG_COM_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_ATM_INTG_COM_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
        public Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape CI_AES_ATM_INTG_COM_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")] Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape Create__CompIntfc__AES_ATM_INTG_COM_CI) {
            // The string must equal the method name so Invoke can find the call's metadata.
            // Element 0 of the returned array is the reply holding notification.
            return (Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape)this.Invoke("CI_AES_ATM_INTG_COM_CI_C", new object[] { Create__CompIntfc__AES_ATM_INTG_COM_CI })[0];
        }
    }

    public partial class CI_AES_ATM_INTG_COM_CI_CCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ATM_INTG_COM_CI_CCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result throws if the call failed or was cancelled; otherwise it casts element 0 to the
        /// create reply.
        /// </summary>
        public Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_ATM_INTG_COM_CI_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ATM_INTG_COM_CI_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns element 0 as an untyped object after the same error and cancellation check.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_ATM_INTG_COM_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ATM_INTG_COM_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Untyped like the F variant; callers cast the object themselves.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_ATM_INTG_COM_CI_UDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ATM_INTG_COM_CI_UDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Untyped result, still guarded by RaiseExceptionIfNecessary.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_ATM_INTG_COM_CI_UPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ATM_INTG_COM_CI_UPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Untyped result, read under the same error and cancellation rule as the other four.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
    public partial class Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape {
        /// <summary>
        /// The student and sequence keys are string wrappers, and a null wrapper drops its element
        /// from the request.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_ATM_SLFTypeShape AES_ATM_SLF { get; set; }
        public AES_ATM_SEQ_NOTypeShape AES_ATM_SEQ_NO { get; set; }
        /// <summary>
        /// Flattened array: each application row becomes its own AES_ATM_APL_TBL element under the
        /// request. Each row nests its own charge and payment lists.
        /// </summary>
        [XmlElement("AES_ATM_APL_TBL")] public AES_ATM_APL_TBLComplexTypeShape[] AES_ATM_APL_TBL { get; set; }
    }
    public partial class AES_ATM_SEQ_NOTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_ATM_SLFTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
    public partial class AES_ATM_APL_TBLComplexTypeShape {
        /// <summary>
        /// All academic fields, flags and approvals are strings, sent exactly as the caller sets
        /// them; none of their values are checked here.
        /// </summary>
        public SDIDTypeShape SDID { get; set; }
        public INSTITUTIONTypeShape INSTITUTION { get; set; }
        public CAREERTypeShape CAREER { get; set; }
        public TERMTypeShape TERM { get; set; }
        public CAMPUSTypeShape CAMPUS { get; set; }
        public COURSE_IDTypeShape COURSE_ID { get; set; }
        public REGISTRATION_FLAGTypeShape REGISTRATION_FLAG { get; set; }
        public ADMISSION_FLAGTypeShape ADMISSION_FLAG { get; set; }
        public TECHNOLOGY_FLAGTypeShape TECHNOLOGY_FLAG { get; set; }
        public EXAM_FLAGTypeShape EXAM_FLAG { get; set; }
        public TUTION_FLAGTypeShape TUTION_FLAG { get; set; }
        public LEVEL1_APPROVALTypeShape LEVEL1_APPROVAL { get; set; }
        public LEVEL2_APPROVALTypeShape LEVEL2_APPROVAL { get; set; }
        public LEVEL3_APPROVALTypeShape LEVEL3_APPROVAL { get; set; }
        public LAST_SCH_ATTENDTypeShape LAST_SCH_ATTEND { get; set; }
        /// <summary>
        /// Charge lines repeat inside their row as AES_ATM_CHRG_T1 elements, one per array item. A
        /// row with a null or empty array sends no charge lines.
        /// </summary>
        [XmlElement("AES_ATM_CHRG_T1")] public AES_ATM_CHRG_T1ComplexTypeShape[] AES_ATM_CHRG_T1 { get; set; }
        /// <summary>
        /// Payment lines repeat the same way as AES_ATM_PYMN_T1 elements inside the row that owns
        /// them.
        /// </summary>
        [XmlElement("AES_ATM_PYMN_T1")] public AES_ATM_PYMN_T1ComplexTypeShape[] AES_ATM_PYMN_T1 { get; set; }
    }
    public partial class ADMISSION_FLAGTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
    public partial class AES_ATM_CHRG_T1ComplexTypeShape {
        public CATEGORYTypeShape CATEGORY { get; set; }
        public SUB_CATEGORYTypeShape SUB_CATEGORY { get; set; }
        public SUB_SUB_CATEGORYTypeShape SUB_SUB_CATEGORY { get; set; }
        /// <summary>
        /// DISCOUNT_PERCENTAGE is a decimal wrapper serialized with the invariant culture, so
        /// 12.50m is sent as "12.50" with a dot whatever the server's culture. Once the wrapper is
        /// set, a value of 0 is written too, whereas a null wrapper omits the element.
        /// </summary>
        public DISCOUNT_PERCENTAGETypeShape DISCOUNT_PERCENTAGE { get; set; }
    }
    public partial class CATEGORYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class DISCOUNT_PERCENTAGETypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class SUB_CATEGORYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class SUB_SUB_CATEGORYTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
    public partial class AES_ATM_PYMN_T1ComplexTypeShape {
        /// <summary>
        /// Each payment line carries its own item type, transaction id, date, source and amount.
        /// </summary>
        public ITEM_TYPE_1TypeShape ITEM_TYPE_1 { get; set; }
        public TRANSACTION_IDTypeShape TRANSACTION_ID { get; set; }
        /// <summary>
        /// TRANSACTION_DATE is written as an xs:date, so only the date part of the DateTime is sent
        /// and any time of day is dropped.
        /// </summary>
        public TRANSACTION_DATETypeShape TRANSACTION_DATE { get; set; }
        public PAYMENT_SOURCETypeShape PAYMENT_SOURCE { get; set; }
        /// <summary>
        /// TOTAL_AMOUNT is a decimal written the same invariant way, keeping the scale the caller
        /// gave: 1500.5m is sent as "1500.5" and 1500.50m as "1500.50".
        /// </summary>
        public TOTAL_AMOUNTTypeShape TOTAL_AMOUNT { get; set; }
    }
    public partial class ITEM_TYPE_1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class PAYMENT_SOURCETypeShape { [XmlText] public string Value { get; set; } }
    public partial class TOTAL_AMOUNTTypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class TRANSACTION_DATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class TRANSACTION_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAREERTypeShape { [XmlText] public string Value { get; set; } }
    public partial class COURSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EXAM_FLAGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class INSTITUTIONTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LAST_SCH_ATTENDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LEVEL1_APPROVALTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LEVEL2_APPROVALTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LEVEL3_APPROVALTypeShape { [XmlText] public string Value { get; set; } }
    public partial class REGISTRATION_FLAGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class SDIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class TECHNOLOGY_FLAGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class TERMTypeShape { [XmlText] public string Value { get; set; } }
    public partial class TUTION_FLAGTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ATM_INTG_COM_CI.V1")]
    public partial class Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape {
        /// <summary>
        /// Only notification is mapped from the reply. Its class is a different type from the
        /// notificationTypeShape in the admission form proxy, because each lives in its own CLR
        /// namespace.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
