// Proxy for the ERP component interface CI_AES_STU_UPD_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_STU_UPD_CI_URL.
namespace IxriDor.UpdateStudentTypeErp {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_STU_UPD_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_STU_UPD_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_STU_UPD_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Reads ERP_CI_AES_STU_UPD_CI_URL once per instance; a missing key leaves Url null.
        /// </summary>
        public CI_AES_STU_UPD_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_STU_UPD_CI_URL"]; }

        /// <summary>
        /// The reply element named here is read into Get__CompIntfc__TL_RPTD_TIME_CITypeShape. That
        /// class's XmlType places it in this interface's Create schema namespace, so the class name
        /// has no effect on the wire.
        /// </summary>
        [SoapDocumentMethod("CI_AES_STU_UPD_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_STU_UPD_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_STU_UPD_CI.V1")]
        public Get__CompIntfc__TL_RPTD_TIME_CITypeShape CI_AES_STU_UPD_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_STU_UPD_CI.V1")] Create__CompIntfc__AES_STU_UPD_CITypeShape Create__CompIntfc__AES_STU_UPD_CI) {
            // Invoke must receive this method's name, and index 0 of its result holds the reply
            // cast to the declared return type.
            return (Get__CompIntfc__TL_RPTD_TIME_CITypeShape)this.Invoke("CI_AES_STU_UPD_CI_C", new object[] { Create__CompIntfc__AES_STU_UPD_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_STU_UPD_CI.V1")]
    public partial class Create__CompIntfc__AES_STU_UPD_CITypeShape {
        /// <summary>
        /// Five text fields, all optional: a null wrapper leaves the element out of the request.
        /// </summary>
        public AES_STUD_TYPETypeShape AES_STUD_TYPE { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public STATUSTypeShape STATUS { get; set; }
        public CRSE_IDTypeShape CRSE_ID { get; set; }
        public STRMTypeShape STRM { get; set; }
    }
    public partial class AES_STUD_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STATUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_STU_UPD_CI.V1")]
    public partial class Get__CompIntfc__TL_RPTD_TIME_CITypeShape {
        /// <summary>
        /// Only notification is read, parsed from the element's integer text.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
}
