// Proxy for the ERP component interface CI_AES_BYPASS_LMS_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_BYPASS_LMS_CI_URL.
namespace IxriDor.LMSByPassPSIDAPP {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_BYPASS_LMS_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_BYPASS_LMS_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_BYPASS_LMS_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Reads the endpoint from the ERP_CI_AES_BYPASS_LMS_CI_URL app setting each time a proxy
        /// is constructed. When the key is absent, the AppSettings indexer returns null and the
        /// proxy has no endpoint until a caller assigns Url; callers can also override Url after
        /// construction.
        /// </summary>
        public CI_AES_BYPASS_LMS_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_BYPASS_LMS_CI_URL"]; }

        /// <summary>
        /// The first argument is the SOAPAction header value. Literal use with the Bare parameter
        /// style means the single parameter object is serialized directly as the SOAP body element,
        /// with no wrapper element named after the method. The reply is read from the
        /// Create__CompIntfc__AES_BYPASS_LMS_CIResponse element in the same schema namespace.
        /// </summary>
        [SoapDocumentMethod("CI_AES_BYPASS_LMS_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_BYPASS_LMS_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")]
        public Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape CI_AES_BYPASS_LMS_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")] Create__CompIntfc__AES_BYPASS_LMS_CITypeShape Create__CompIntfc__AES_BYPASS_LMS_CI) {
            // Invoke serializes the request, posts it synchronously to Url and returns an object
            // array whose element 0 is the deserialized response. A SOAP fault surfaces as a
            // SoapException and an HTTP failure as a WebException, so the cast is reached only
            // when a reply body was parsed.
            return (Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape)this.Invoke("CI_AES_BYPASS_LMS_CI_C", new object[] { Create__CompIntfc__AES_BYPASS_LMS_CI })[0];
        }
    }

    public partial class CI_AES_BYPASS_LMS_CI_CCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the raw results array handed in on completion; element 0 is the operation's return
        /// value.
        /// </summary>
        private object[] results;
        /// <summary>
        /// The constructor is internal, so only code in this assembly can build these arguments.
        /// The exception, cancelled flag and user state go to AsyncCompletedEventArgs, which
        /// exposes them as Error, Cancelled and UserState.
        /// </summary>
        internal CI_AES_BYPASS_LMS_CI_CCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs before the array is touched. A cancelled call throws
        /// InvalidOperationException, and a set Error is rethrown wrapped in a
        /// TargetInvocationException, so the cast only happens after a normal completion.
        /// </summary>
        public Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape)this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")]
    public partial class Create__CompIntfc__AES_BYPASS_LMS_CITypeShape {
        /// <summary>
        /// XmlSerializer writes the request elements in the order these properties are declared, so
        /// reordering them changes the element sequence sent to the service. Each property is a
        /// wrapper whose Value becomes the element text. A null wrapper omits the element entirely,
        /// while a wrapper whose string Value is null produces an empty element.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public ADM_APPL_NBRTypeShape ADM_APPL_NBR { get; set; }
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public FIRST_NAMETypeShape FIRST_NAME { get; set; }
        public LAST_NAMETypeShape LAST_NAME { get; set; }
        public MIDDLE_NAMETypeShape MIDDLE_NAME { get; set; }
        /// <summary>
        /// The date DataType on Value serializes only the calendar part of the DateTime, in the XML
        /// Schema year-month-day form, so any time of day is dropped.
        /// </summary>
        public BIRTHDATETypeShape BIRTHDATE { get; set; }
        public MARITAL_STATUSTypeShape MARITAL_STATUS { get; set; }
        public GENDER_LBLTypeShape GENDER_LBL { get; set; }
        public NATIONAL_IDTypeShape NATIONAL_ID { get; set; }
        public EMAILIDTypeShape EMAILID { get; set; }
        public ADDRESS1TypeShape ADDRESS1 { get; set; }
        public ADDRESS2TypeShape ADDRESS2 { get; set; }
        public ADDRESS3TypeShape ADDRESS3 { get; set; }
        public ADDRESS4TypeShape ADDRESS4 { get; set; }
        public COUNTRYTypeShape COUNTRY { get; set; }
        public STATETypeShape STATE { get; set; }
        public CITYTypeShape CITY { get; set; }
        public PINTypeShape PIN { get; set; }
        public FATHER_NAMETypeShape FATHER_NAME { get; set; }
        public MOTHER_NAMETypeShape MOTHER_NAME { get; set; }
        public PARENTJOBNAMETypeShape PARENTJOBNAME { get; set; }
        public ACAD_CAREERTypeShape ACAD_CAREER { get; set; }
        public ACAD_GROUPTypeShape ACAD_GROUP { get; set; }
        public CAMPUSTypeShape CAMPUS { get; set; }
        public CENTERNAMETypeShape CENTERNAME { get; set; }
        /// <summary>
        /// Unlike most fields, this wrapper's Value is a decimal. Once the wrapper is set, the
        /// element always carries a number, and it sends 0 if Value was never assigned; to omit the
        /// element, leave the wrapper null.
        /// </summary>
        public AES_AADHAAR_NUMTypeShape AES_AADHAAR_NUM { get; set; }
        public EXT_ORG_IDTypeShape EXT_ORG_ID { get; set; }
        public AES_STUD_TYPETypeShape AES_STUD_TYPE { get; set; }
        public AES_SCHOLAR_CATTypeShape AES_SCHOLAR_CAT { get; set; }
        public BLOOD_TYPETypeShape BLOOD_TYPE { get; set; }
        public AES_EXT_ROLL_NOTypeShape AES_EXT_ROLL_NO { get; set; }
        public AES_CLASS_CDTypeShape AES_CLASS_CD { get; set; }
        public EXT_ORG_ID_OLDTypeShape EXT_ORG_ID_OLD { get; set; }
        /// <summary>
        /// Also decimal-valued and written with invariant-culture formatting, so 72.5 goes out as
        /// 72.5 whatever the thread culture is. An unassigned Value sends 0 rather than omitting
        /// the element.
        /// </summary>
        public PERCENTAGETypeShape PERCENTAGE { get; set; }
        public AES_GRADE_CGPATypeShape AES_GRADE_CGPA { get; set; }
        public ACAD_PROGTypeShape ACAD_PROG { get; set; }
        public ACAD_PLANTypeShape ACAD_PLAN { get; set; }
        public ADMIT_TERMTypeShape ADMIT_TERM { get; set; }
        public AES_CENTERIDTypeShape AES_CENTERID { get; set; }
        public ADMIT_TYPETypeShape ADMIT_TYPE { get; set; }
    }
    public partial class ACAD_CAREERTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ACAD_GROUPTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ACAD_PLANTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ACAD_PROGTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS2TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS3TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS4TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADMIT_TERMTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADMIT_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADM_APPL_NBRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_AADHAAR_NUMTypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AES_CENTERIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_CLASS_CDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_EXT_ROLL_NOTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_GRADE_CGPATypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_LMS_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SCHOLAR_CATTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_STUD_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class BIRTHDATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class BLOOD_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CENTERNAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CITYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class COUNTRYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMAILIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EXT_ORG_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EXT_ORG_ID_OLDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class FATHER_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class FIRST_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class GENDER_LBLTypeShape { [XmlText] public string Value { get; set; } }
    public partial class LAST_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class MARITAL_STATUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class MIDDLE_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class MOTHER_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class NATIONAL_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class PARENTJOBNAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class PERCENTAGETypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class PINTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STATETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")]
    public partial class Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape {
        /// <summary>
        /// notification is parsed from the element text into an int. Text that is not a valid
        /// integer makes deserialization throw, and an absent element leaves the property null.
        /// </summary>
        public notificationTypeShape notification { get; set; }
        /// <summary>
        /// detail is null when the reply has no detail element, so a caller reading
        /// detail.AES_BYPASS_LMS_CI.EMPLID.Value has to check each level for null.
        /// </summary>
        public detailComplexTypeShape detail { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")]
    public partial class detailComplexTypeShape {
        public AES_BYPASS_LMS_CIComplexTypeShape AES_BYPASS_LMS_CI { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BYPASS_LMS_CI.V1")]
    public partial class AES_BYPASS_LMS_CIComplexTypeShape {
        /// <summary>
        /// The response uses EMPLIDTypeShape1 and ADM_APPL_NBRTypeShape1, which are separate
        /// classes from the request's wrappers, so values move between them through Value rather
        /// than by reusing the objects.
        /// </summary>
        public EMPLIDTypeShape1 EMPLID { get; set; }
        public ADM_APPL_NBRTypeShape1 ADM_APPL_NBR { get; set; }
    }
    public partial class EMPLIDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class ADM_APPL_NBRTypeShape1 { [XmlText] public string Value { get; set; } }
}
