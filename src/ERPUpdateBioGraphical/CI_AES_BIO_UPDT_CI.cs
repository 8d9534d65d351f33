// Proxy for the ERP component interface CI_AES_BIO_UPDT_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_BIO_UPDT_CI_URL.
namespace IxriDor.ERPUpdateBioGraphical {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_BIO_UPDT_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_BIO_UPDT_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_BIO_UPDT_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Each instance reads the endpoint from the app setting once, so a changed setting reaches
        /// only proxies created afterwards.
        /// </summary>
        public CI_AES_BIO_UPDT_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_BIO_UPDT_CI_URL"]; }

        /// <summary>
        /// Bare style sends the single parameter object as the whole SOAP body element, with no
        /// wrapper named after the method. The first argument is the SOAPAction value.
        /// </summary>
        [SoapDocumentMethod("CI_AES_BIO_UPDT_CI_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_BIO_UPDT_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_BIO_UPDT_CI.V1")]
        public Updatedata__CompIntfc__AES_BIO_UPDT_CIResponseTypeShape CI_AES_BIO_UPDT_CI_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_BIO_UPDT_CI.V1")] Updatedata__CompIntfc__AES_BIO_UPDT_CITypeShape Updatedata__CompIntfc__AES_BIO_UPDT_CI) {
            // Invoke is synchronous and finds the method's SOAP metadata by this name, so the name
            // must match the method itself. Index 0 of the returned array is the response object,
            // and a SOAP fault is thrown as a SoapException.
            return (Updatedata__CompIntfc__AES_BIO_UPDT_CIResponseTypeShape)this.Invoke("CI_AES_BIO_UPDT_CI_UD", new object[] { Updatedata__CompIntfc__AES_BIO_UPDT_CI })[0];
        }
    }

    public partial class CI_AES_BIO_UPDT_CI_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the raw results of an asynchronous call, and index 0 is the value that Result
        /// hands out.
        /// </summary>
        private object[] results;
        internal CI_AES_BIO_UPDT_CI_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws first if the call failed or was cancelled, so Result
        /// can only be read after a successful completion.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_BIO_UPDT_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_BIO_UPDT_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This Result is untyped, so callers must cast the object themselves, unlike the UD
        /// variant.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_BIO_UPDT_CI_UDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_BIO_UPDT_CI_UDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// This Result is typed to the update response, matching what CI_AES_BIO_UPDT_CI_UD
        /// returns.
        /// </summary>
        public Updatedata__CompIntfc__AES_BIO_UPDT_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Updatedata__CompIntfc__AES_BIO_UPDT_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_BIO_UPDT_CI_UPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_BIO_UPDT_CI_UPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Follows the same pattern as the F and G args: the error or cancellation check runs
        /// before index 0 is read.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_BIO_UPDT_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_BIO_UPDT_CITypeShape {
        /// <summary>
        /// Each field is a wrapper whose Value becomes the element's text. XmlSerializer omits an
        /// element whose wrapper is left null, so only the fields that are set are sent, in the
        /// order declared here.
        /// </summary>
        public EMPLIDTypeShape4 EMPLID { get; set; }
        public NATIONAL_IDTypeShape1 NATIONAL_ID { get; set; }
        public EMAIL_ADDRTypeShape1 EMAIL_ADDR { get; set; }
        public ADDRESS1TypeShape1 ADDRESS1 { get; set; }
        public ADDRESS2TypeShape1 ADDRESS2 { get; set; }
        public ADDRESS3TypeShape1 ADDRESS3 { get; set; }
        public ADDRESS4TypeShape1 ADDRESS4 { get; set; }
        public CITYTypeShape1 CITY { get; set; }
        public STATETypeShape1 STATE { get; set; }
        public POSTALTypeShape1 POSTAL { get; set; }
        public FIRST_NAMETypeShape1 FIRST_NAME { get; set; }
        public LAST_NAMETypeShape1 LAST_NAME { get; set; }
        public AES_MOTHER_NAMETypeShape1 AES_MOTHER_NAME { get; set; }
        public SEXTypeShape1 SEX { get; set; }
        /// <summary>
        /// PERCENTAGE is a decimal written culture-invariantly, so 85.5 goes as "85.5" whatever the
        /// server culture is. Once the wrapper exists, a Value of 0 is still sent as "0".
        /// </summary>
        public PERCENTAGETypeShape1 PERCENTAGE { get; set; }
        public PHONETypeShape1 PHONE { get; set; }
        public AES_FATHER_NAMETypeShape1 AES_FATHER_NAME { get; set; }
        public AES_CLASS_CDTypeShape1 AES_CLASS_CD { get; set; }
        /// <summary>
        /// The date data type writes only the calendar date as yyyy-MM-dd and drops any time of
        /// day.
        /// </summary>
        public BIRTHDATETypeShape1 BIRTHDATE { get; set; }
        public EXT_ORG_IDTypeShape1 EXT_ORG_ID { get; set; }
        /// <summary>
        /// The phone and mobile fields are strings, so leading zeros or a plus sign in a value are
        /// kept as typed.
        /// </summary>
        public STUDENT_MOBILETypeShape1 STUDENT_MOBILE { get; set; }
        public MOTHER_MOBILETypeShape1 MOTHER_MOBILE { get; set; }
        public HOME_PHONETypeShape1 HOME_PHONE { get; set; }
        /// <summary>
        /// AES_STUDENT_PHOTO is a plain string wrapper, so the caller's text goes into the element
        /// unchanged.
        /// </summary>
        public AES_STUDENT_PHOTOTypeShape1 AES_STUDENT_PHOTO { get; set; }
        /// <summary>
        /// The flag, category and grade fields are strings too, so no set of allowed values is
        /// enforced on this side.
        /// </summary>
        public AES_WHATSAPP_FLAGTypeShape1 AES_WHATSAPP_FLAG { get; set; }
        public CATEGORYTypeShape1 CATEGORY { get; set; }
        public NATIONALITYTypeShape1 NATIONALITY { get; set; }
        public BLOOD_TYPETypeShape1 BLOOD_TYPE { get; set; }
        public OCCUPATIONTypeShape1 OCCUPATION { get; set; }
        public AES_GRADE_CGPATypeShape1 AES_GRADE_CGPA { get; set; }
    }
    public partial class ADDRESS1TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS2TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS3TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS4TypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_CLASS_CDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_FATHER_NAMETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_GRADE_CGPATypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_MOTHER_NAMETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_STUDENT_PHOTOTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_WHATSAPP_FLAGTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class BIRTHDATETypeShape1 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class BLOOD_TYPETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class CATEGORYTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class CITYTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class EMAIL_ADDRTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class EXT_ORG_IDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class FIRST_NAMETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class HOME_PHONETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class LAST_NAMETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class MOTHER_MOBILETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class NATIONALITYTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class NATIONAL_IDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class OCCUPATIONTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class PERCENTAGETypeShape1 { [XmlText] public decimal Value { get; set; } }
    public partial class PHONETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class POSTALTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class SEXTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class STATETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class STUDENT_MOBILETypeShape1 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_BIO_UPDT_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_BIO_UPDT_CIResponseTypeShape {
        /// <summary>
        /// This integer, read from the element text, is the response's only member, and text that
        /// is not an integer fails deserialization.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
