// Proxy for the ERP component interface CI_AES_RT_RECEIPT_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_RT_RECEIPT_CI_URL.
namespace IxriDor.WebReference {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_RT_RECEIPT_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_RT_RECEIPT_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_RT_RECEIPT_CI : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint is read from the app setting once, when the proxy is built, so a changed
        /// setting reaches only proxies created afterwards; a caller can still set Url on one
        /// instance to point it elsewhere.
        /// </summary>
        public CI_AES_RT_RECEIPT_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_RT_RECEIPT_CI_URL"]; }

        /// <summary>
        /// The first argument is sent as the SOAPAction. With Literal use and Bare style, the
        /// request object itself becomes the body element. The element names and namespaces on the
        /// parameter and on the return must therefore match the service's messages, or the call is
        /// not matched or its reply cannot be read.
        /// </summary>
        [SoapDocumentMethod("CI_AES_RT_RECEIPT_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_RT_RECEIPT_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_RT_RECEIPT_CI.V1")]
        public Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape CI_AES_RT_RECEIPT_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_RT_RECEIPT_CI.V1")] Create__CompIntfc__AES_RT_RECEIPT_CITypeShape Create__CompIntfc__AES_RT_RECEIPT_CI) {
            // Invoke looks up this method's attributes by the name given, so that string must stay
            // equal to the method name. It blocks until the reply arrives and throws SoapException
            // on a SOAP fault. Element 0 of the array it returns is the return value.
            return (Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape)this.Invoke("CI_AES_RT_RECEIPT_CI_C", new object[] { Create__CompIntfc__AES_RT_RECEIPT_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_RT_RECEIPT_CI.V1")]
    public partial class Create__CompIntfc__AES_RT_RECEIPT_CITypeShape {
        /// <summary>
        /// Each property is a one-value wrapper whose XmlText makes the value the element's text.
        /// XmlSerializer writes the elements in declaration order and leaves out any wrapper left
        /// null.
        /// </summary>
        public AKS_VOUCHERIDTypeShape AKS_VOUCHERID { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public BUSINESS_UNITTypeShape BUSINESS_UNIT { get; set; }
        public CASHIER_OFFICETypeShape CASHIER_OFFICE { get; set; }
        public CRSE_IDTypeShape CRSE_ID { get; set; }
        public CRSE_OFFER_NBRTypeShape CRSE_OFFER_NBR { get; set; }
        public STRMTypeShape STRM { get; set; }
        public TRANSACTION_IDTypeShape TRANSACTION_ID { get; set; }
        public STATUS1TypeShape STATUS1 { get; set; }
    }
    public partial class AKS_VOUCHERIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class BUSINESS_UNITTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CASHIER_OFFICETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_OFFER_NBRTypeShape { [XmlText] public int Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STATUS1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape { [XmlText] public string Value { get; set; } }
    public partial class TRANSACTION_IDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_RT_RECEIPT_CI.V1")]
    public partial class Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape {
        /// <summary>
        /// Stays null when the reply has no notification element. Its Value is parsed as int, so
        /// non-numeric text makes deserialization throw.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
