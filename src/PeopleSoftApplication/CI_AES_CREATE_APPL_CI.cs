// Proxy for the ERP component interface CI_AES_CREATE_APPL_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_CREATE_APPL_CI_URL.
namespace IxriDor.PeopleSoftApplication {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_CREATE_APPL_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_CREATE_APPL_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_CREATE_APPL_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Reads the endpoint from the ERP_CI_AES_CREATE_APPL_CI_URL app setting at construction. A
        /// missing key leaves Url null until a caller assigns it, and a caller may replace it
        /// afterwards.
        /// </summary>
        public CI_AES_CREATE_APPL_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_CREATE_APPL_CI_URL"]; }

        /// <summary>
        /// The first argument is the SOAPAction value. With Literal use and the Bare style, the
        /// request object itself becomes the body element in the
        /// Create__CompIntfc__AES_CREATE_APPL_CI schema namespace, with no method-named wrapper,
        /// and the reply is read from the Create__CompIntfc__AES_CREATE_APPL_CIResponse element.
        /// </summary>
        [SoapDocumentMethod("CI_AES_CREATE_APPL_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_CREATE_APPL_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
        public Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape CI_AES_CREATE_APPL_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")] Create__CompIntfc__AES_CREATE_APPL_CITypeShape Create__CompIntfc__AES_CREATE_APPL_CI) {
            // Invoke serializes the request, posts it synchronously and returns an object array
            // whose element 0 is the parsed reply. A SOAP fault is thrown as a SoapException
            // before the cast is reached.
            return (Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape)this.Invoke("CI_AES_CREATE_APPL_CI_C", new object[] { Create__CompIntfc__AES_CREATE_APPL_CI })[0];
        }
    }

    public partial class CI_AES_CREATE_APPL_CI_CCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_CREATE_APPL_CI_CCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result throws first if the call was cancelled or failed, then casts element 0 to the
        /// create response type.
        /// </summary>
        public Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_CREATE_APPL_CI_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_CREATE_APPL_CI_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The F and G completion args hand back element 0 as an uncast object, so the caller must
        /// cast it. The cancellation and error checks in RaiseExceptionIfNecessary still run before
        /// the array is read.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_CREATE_APPL_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_CREATE_APPL_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_CREATE_APPL_CI_UDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_CREATE_APPL_CI_UDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Typed like the create args, but for the Updatedata response; the UP args below follow
        /// the same pattern for the Update response. In both cases the cast throws
        /// InvalidCastException if element 0 holds another type.
        /// </summary>
        public Updatedata__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Updatedata__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_CREATE_APPL_CI_UPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_CREATE_APPL_CI_UPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Update__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Update__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape)this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class Create__CompIntfc__AES_CREATE_APPL_CITypeShape {
        /// <summary>
        /// Properties are written in declaration order, and their elements take this type's XmlType
        /// namespace. A null wrapper omits its element, while a wrapper with a null Value writes an
        /// empty one.
        /// </summary>
        public ACAD_CAREERTypeShape ACAD_CAREER { get; set; }
        public ADM_APPL_NBRTypeShape ADM_APPL_NBR { get; set; }
        /// <summary>
        /// XmlElement on an array flattens it: each item is written as its own ADM_APPL_PROG
        /// element directly under the request, with no enclosing list element. A null or empty
        /// array writes none, and two programs give two sibling ADM_APPL_PROG elements.
        /// </summary>
        [XmlElement("ADM_APPL_PROG")] public ADM_APPL_PROGComplexTypeShape[] ADM_APPL_PROG { get; set; }
        public ADM_APPL_CTRTypeShape ADM_APPL_CTR { get; set; }
        public ADMIT_TYPETypeShape ADMIT_TYPE { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public INSTITUTIONTypeShape INSTITUTION { get; set; }
        public LAST_SCH_ATTENDTypeShape LAST_SCH_ATTEND { get; set; }
        /// <summary>
        /// Flattened the same way, and each entry nests its own flattened ADM_APPL_RCTER list. One
        /// entry with three recruiters serializes as one ADM_APPL_RCR_CA element containing three
        /// ADM_APPL_RCTER elements.
        /// </summary>
        [XmlElement("ADM_APPL_RCR_CA")] public ADM_APPL_RCR_CAComplexTypeShape[] ADM_APPL_RCR_CA { get; set; }
    }
    public partial class ACAD_CAREERTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADMIT_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADM_APPL_CTRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADM_APPL_NBRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class ADM_APPL_PROGComplexTypeShape {
        public CAMPUSTypeShape CAMPUS { get; set; }
        public ADMIT_TERMTypeShape ADMIT_TERM { get; set; }
        public ACAD_PROGTypeShape ACAD_PROG { get; set; }
        /// <summary>
        /// Plans nest inside each program, so a program with two plans becomes one ADM_APPL_PROG
        /// element holding two ADM_APPL_PLAN elements after CAMPUS, ADMIT_TERM and ACAD_PROG. A
        /// null array carries no plan at all.
        /// </summary>
        [XmlElement("ADM_APPL_PLAN")] public ADM_APPL_PLANComplexTypeShape[] ADM_APPL_PLAN { get; set; }
    }
    public partial class ACAD_PROGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADMIT_TERMTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class ADM_APPL_PLANComplexTypeShape {
        public ACAD_PLANTypeShape ACAD_PLAN { get; set; }
    }
    public partial class ACAD_PLANTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class ADM_APPL_RCR_CAComplexTypeShape {
        public RECRUITMENT_CATTypeShape RECRUITMENT_CAT { get; set; }
        public RECRUIT_SUB_CATTypeShape RECRUIT_SUB_CAT { get; set; }
        public DESCRLONGTypeShape DESCRLONG { get; set; }
        [XmlElement("ADM_APPL_RCTER")] public ADM_APPL_RCTERComplexTypeShape[] ADM_APPL_RCTER { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class ADM_APPL_RCTERComplexTypeShape {
        public RECRUITER_IDTypeShape RECRUITER_ID { get; set; }
    }
    public partial class RECRUITER_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESCRLONGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class RECRUITMENT_CATTypeShape { [XmlText] public string Value { get; set; } }
    public partial class RECRUIT_SUB_CATTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class INSTITUTIONTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LAST_SCH_ATTENDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape {
        /// <summary>
        /// notification is parsed from the element text as an int. Non-integer text makes
        /// deserialization throw, and a missing element leaves the property null.
        /// </summary>
        public notificationTypeShape notification { get; set; }
        /// <summary>
        /// detail is null when the reply has no detail element, so reading the created application
        /// number means checking detail, then AES_CREATE_APPL_CI, then ADM_APPL_NBR.
        /// </summary>
        public detailComplexTypeShape detail { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class detailComplexTypeShape {
        public AES_CREATE_APPL_CIComplexTypeShape AES_CREATE_APPL_CI { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_CREATE_APPL_CI.V1")]
    public partial class AES_CREATE_APPL_CIComplexTypeShape {
        /// <summary>
        /// The returned number uses ADM_APPL_NBRTypeShape1, a separate class from the request's
        /// ADM_APPL_NBRTypeShape, so moving it into a new request means copying Value into a fresh
        /// request wrapper.
        /// </summary>
        public ADM_APPL_NBRTypeShape1 ADM_APPL_NBR { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class explaintextTypeShape2 { [XmlText] public string Value { get; set; } }
}
