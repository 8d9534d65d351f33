// Proxy for the ERP component interface CI_AES_UPD_LMS_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_UPD_LMS_CI_URL.
namespace IxriDor.USIDUpdateByPassLMS {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_UPD_LMS_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_UPD_LMS_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_UPD_LMS_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Each construction reads the endpoint from ERP_CI_AES_UPD_LMS_CI_URL in appSettings. A
        /// missing key leaves Url null until the caller assigns one.
        /// </summary>
        public CI_AES_UPD_LMS_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_UPD_LMS_CI_URL"]; }

        /// <summary>
        /// This is a bare literal call: the argument object becomes the body element, qualified
        /// with the Create__CompIntfc__AES_UPD_LMS_CI.V1 namespace, and the first argument is the
        /// SOAPAction.
        /// </summary>
        [SoapDocumentMethod("CI_AES_UPD_LMS_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_UPD_LMS_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_UPD_LMS_CI.V1")]
        public Create__CompIntfc__AES_UPD_LMS_CIResponseTypeShape CI_AES_UPD_LMS_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_UPD_LMS_CI.V1")] Create__CompIntfc__AES_UPD_LMS_CITypeShape Create__CompIntfc__AES_UPD_LMS_CI) {
            // The call is synchronous; element 0 of Invoke's results is the response body, and a
            // SOAP fault is thrown as SoapException.
            return (Create__CompIntfc__AES_UPD_LMS_CIResponseTypeShape)this.Invoke("CI_AES_UPD_LMS_CI_C", new object[] { Create__CompIntfc__AES_UPD_LMS_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_UPD_LMS_CI.V1")]
    public partial class Create__CompIntfc__AES_UPD_LMS_CITypeShape {
        /// <summary>
        /// EMPLID is written before AES_LMS_ID because of declaration order, the reverse of the
        /// order in the SFDC create request. Null members are omitted from the XML.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
    }
    public partial class AES_LMS_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_UPD_LMS_CI.V1")]
    public partial class Create__CompIntfc__AES_UPD_LMS_CIResponseTypeShape {
        /// <summary>
        /// Only the integer notification comes back. It is null when the element is absent, and
        /// non-integer text makes deserialization fail.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
