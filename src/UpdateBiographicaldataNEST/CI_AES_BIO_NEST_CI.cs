// Proxy for the ERP component interface CI_AES_BIO_NEST_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_BIO_NEST_CI_URL.
namespace IxriDor.UpdateBiographicaldataNEST {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_BIO_NEST_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_BIO_NEST_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_BIO_NEST_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Reads ERP_CI_AES_BIO_NEST_CI_URL once per instance; a key that is missing from the
        /// config gives a null Url.
        /// </summary>
        public CI_AES_BIO_NEST_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_BIO_NEST_CI_URL"]; }

        /// <summary>
        /// Sets the SOAPAction value and a document/literal bare binding. The request object
        /// becomes the SOAP body element itself, named after the parameter below and placed in the
        /// Create schema namespace given on that parameter.
        /// </summary>
        [SoapDocumentMethod("CI_AES_BIO_NEST_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_BIO_NEST_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BIO_NEST_CI.V1")]
        public Create__CompIntfc__AES_BIO_NEST_CIResponseTypeShape CI_AES_BIO_NEST_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BIO_NEST_CI.V1")] Create__CompIntfc__AES_BIO_NEST_CITypeShape Create__CompIntfc__AES_BIO_NEST_CI) {
            // The name passed to Invoke must match this method's name, since the framework reaches
            // the serialization attributes through it. Element 0 of the returned array is the
            // reply object.
            return (Create__CompIntfc__AES_BIO_NEST_CIResponseTypeShape)this.Invoke("CI_AES_BIO_NEST_CI_C", new object[] { Create__CompIntfc__AES_BIO_NEST_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BIO_NEST_CI.V1")]
    public partial class Create__CompIntfc__AES_BIO_NEST_CITypeShape {
        /// <summary>
        /// The first thirteen fields are the same as in the plain bio-data request, and five more
        /// follow. Any wrapper left null is dropped from the XML rather than sent empty.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public NATIONAL_IDTypeShape NATIONAL_ID { get; set; }
        public EMAIL_ADDRTypeShape EMAIL_ADDR { get; set; }
        public ADDRESS1TypeShape ADDRESS1 { get; set; }
        public ADDRESS2TypeShape ADDRESS2 { get; set; }
        public ADDRESS3TypeShape ADDRESS3 { get; set; }
        public ADDRESS4TypeShape ADDRESS4 { get; set; }
        public CITYTypeShape CITY { get; set; }
        public STATETypeShape STATE { get; set; }
        public POSTALTypeShape POSTAL { get; set; }
        public AES_AADHAR_NOTypeShape AES_AADHAR_NO { get; set; }
        public FIRST_NAMETypeShape FIRST_NAME { get; set; }
        public LAST_NAMETypeShape LAST_NAME { get; set; }
        /// <summary>
        /// EXAM_DTTypeShape writes its DateTime as an xs:date, yyyy-MM-dd, with the time part
        /// dropped. Value is not nullable, so a wrapper built without setting it sends
        /// DateTime.MinValue, 0001-01-01.
        /// </summary>
        public EXAM_DTTypeShape EXAM_DT { get; set; }
        public AES_MOTHER_NAMETypeShape AES_MOTHER_NAME { get; set; }
        public SEXTypeShape SEX { get; set; }
        public AES_EXT_ROLL_NOTypeShape AES_EXT_ROLL_NO { get; set; }
        /// <summary>
        /// The decimal is written with invariant formatting, so 87.5 goes out as 87.5 whatever the
        /// server culture. As with EXAM_DT, a wrapper that is present always sends a number, and
        /// that number is 0 if Value was never assigned.
        /// </summary>
        public PERCENTAGETypeShape PERCENTAGE { get; set; }
    }
    public partial class ADDRESS1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS2TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS3TypeShape { [XmlText] public string Value { get; set; } }
    public partial class ADDRESS4TypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_AADHAR_NOTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_EXT_ROLL_NOTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_MOTHER_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CITYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMAIL_ADDRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EXAM_DTTypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class FIRST_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class LAST_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class NATIONAL_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class PERCENTAGETypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class POSTALTypeShape { [XmlText] public string Value { get; set; } }
    public partial class SEXTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STATETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_BIO_NEST_CI.V1")]
    public partial class Create__CompIntfc__AES_BIO_NEST_CIResponseTypeShape {
        /// <summary>
        /// Holds the integer text of notification; non-numeric text fails deserialization of the
        /// whole reply.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
