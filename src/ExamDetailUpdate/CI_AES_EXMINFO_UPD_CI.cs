// Proxy for the ERP component interface CI_AES_EXMINFO_UPD_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_EXMINFO_UPD_CI_URL.
namespace IxriDor.ExamDetailUpdate {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_EXMINFO_UPD_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_EXMINFO_UPD_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_EXMINFO_UPD_CI : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint setting is read once per instance, as in the biographical update proxy, so
        /// a change reaches only new proxies.
        /// </summary>
        public CI_AES_EXMINFO_UPD_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_EXMINFO_UPD_CI_URL"]; }

        /// <summary>
        /// Literal with Bare means the single request object is the body element itself, and the
        /// SOAPAction value carries the .V1 suffix.
        /// </summary>
        [SoapDocumentMethod("CI_AES_EXMINFO_UPD_CI_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_EXMINFO_UPD_CI.V1")]
        public Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponseTypeShape CI_AES_EXMINFO_UPD_CI_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_EXMINFO_UPD_CI.V1")] Updatedata__CompIntfc__AES_EXMINFO_UPD_CITypeShape Updatedata__CompIntfc__AES_EXMINFO_UPD_CI) {
            // The name passed to Invoke must equal this method's name for the SOAP metadata
            // lookup, and element 0 of the result is the deserialized response.
            return (Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponseTypeShape)this.Invoke("CI_AES_EXMINFO_UPD_CI_UD", new object[] { Updatedata__CompIntfc__AES_EXMINFO_UPD_CI })[0];
        }
    }

    public partial class CI_AES_EXMINFO_UPD_CI_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_EXMINFO_UPD_CI_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result throws the stored error, or reports cancellation, before it reads index 0.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_EXMINFO_UPD_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_EXMINFO_UPD_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_EXMINFO_UPD_CI_UDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_EXMINFO_UPD_CI_UDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Only this args class is typed to the update response; the F, G and UP variants return
        /// object.
        /// </summary>
        public Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_EXMINFO_UPD_CI_UPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_EXMINFO_UPD_CI_UPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary guards Result here as well, so a failed or cancelled call
        /// never yields a value.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_EXMINFO_UPD_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_EXMINFO_UPD_CITypeShape {
        /// <summary>
        /// The first five fields carry no suffix and the next eight end in _0 or _1, and each is a
        /// separate element. A wrapper left null is omitted, so only the fields that are set are
        /// sent, in declaration order.
        /// </summary>
        public CAMPUSTypeShape4 CAMPUS { get; set; }
        public EMPLIDTypeShape4 EMPLID { get; set; }
        /// <summary>
        /// EXAM_DT and EXAM_DATE_1 use the date data type, so only yyyy-MM-dd is sent and the time
        /// of day is dropped.
        /// </summary>
        public EXAM_DTTypeShape4 EXAM_DT { get; set; }
        public EXAM_TIME_CODETypeShape4 EXAM_TIME_CODE { get; set; }
        /// <summary>
        /// STRM and STRM_0 are strings, so leading zeros in a value are kept.
        /// </summary>
        public STRMTypeShape4 STRM { get; set; }
        /// <summary>
        /// CAMPUS and CAMPUS_0 are distinct elements, and setting one does not fill the other.
        /// </summary>
        public CAMPUS_0TypeShape1 CAMPUS_0 { get; set; }
        public AES_CLASS_CD_0TypeShape1 AES_CLASS_CD_0 { get; set; }
        public EXAM_DATE_1TypeShape1 EXAM_DATE_1 { get; set; }
        public EXAM_TIME_CODE_0TypeShape1 EXAM_TIME_CODE_0 { get; set; }
        public STRM_0TypeShape1 STRM_0 { get; set; }
        /// <summary>
        /// A wrapper whose Value is null is still written, as an empty element, so create the
        /// wrapper only when there is a value.
        /// </summary>
        public AES_SFDC_OPPR_ID_0TypeShape1 AES_SFDC_OPPR_ID_0 { get; set; }
        public CRSE_ID_0TypeShape1 CRSE_ID_0 { get; set; }
        public ACAD_GROUP_0TypeShape1 ACAD_GROUP_0 { get; set; }
    }
    public partial class ACAD_GROUP_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_CLASS_CD_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_ID_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class CAMPUS_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_ID_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class EXAM_DATE_1TypeShape1 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class EXAM_DTTypeShape4 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class EXAM_TIME_CODETypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class EXAM_TIME_CODE_0TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class STRM_0TypeShape1 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_EXMINFO_UPD_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_EXMINFO_UPD_CIResponseTypeShape {
        /// <summary>
        /// This response is integer-valued like the biographical update's response, but its
        /// notificationTypeShape is a separate type in this namespace despite sharing the name.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
