// Proxy for the ERP component interface CI_AES_PERS_DT_UPDT_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_PERS_DT_UPDT_CI_URL.
namespace IxriDor.UpdateDataOnPSIDErp {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_PERS_DT_UPDT_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_PERS_DT_UPDT_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_PERS_DT_UPDT_CI : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint comes from ERP_CI_AES_PERS_DT_UPDT_CI_URL and is read once, in the
        /// constructor. A missing key leaves Url null for both operations.
        /// </summary>
        public CI_AES_PERS_DT_UPDT_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_PERS_DT_UPDT_CI_URL"]; }

        /// <summary>
        /// This is the Updatedata operation (suffix UD). It has its own schema namespace, separate
        /// from the Update operation below, so the two requests are built from different classes
        /// even where field names match.
        /// </summary>
        [SoapDocumentMethod("CI_AES_PERS_DT_UPDT_CI_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_PERS_DT_UPDT_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
        public Updatedata__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape CI_AES_PERS_DT_UPDT_CI_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI.V1")] Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI) {
            // Sends one Updatedata request. The string handed to Invoke must equal this method's
            // name, and index 0 of the result is the typed reply.
            return (Updatedata__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape)this.Invoke("CI_AES_PERS_DT_UPDT_CI_UD", new object[] { Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI })[0];
        }

        /// <summary>
        /// This is the Update operation (suffix UP), with its own SOAPAction and schema namespace.
        /// Its request carries AES_PER_ACS_ANT rows instead of AES_PERSON_TBL rows.
        /// </summary>
        [SoapDocumentMethod("CI_AES_PERS_DT_UPDT_CI_UP.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Update__CompIntfc__AES_PERS_DT_UPDT_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
        public Update__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape CI_AES_PERS_DT_UPDT_CI_UP([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_PERS_DT_UPDT_CI.V1")] Update__CompIntfc__AES_PERS_DT_UPDT_CITypeShape Update__CompIntfc__AES_PERS_DT_UPDT_CI) {
            // The name given to Invoke must match this method so that its Update schema attributes
            // are used. Element 0 is the Update reply.
            return (Update__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape)this.Invoke("CI_AES_PERS_DT_UPDT_CI_UP", new object[] { Update__CompIntfc__AES_PERS_DT_UPDT_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape {
        public EMPLIDTypeShape EMPLID { get; set; }
        /// <summary>
        /// XmlElement on an array writes each item as its own AES_PERSON_TBL element directly under
        /// the request, with no wrapping collection element. Two items give two sibling
        /// AES_PERSON_TBL elements, and a null or empty array writes none.
        /// </summary>
        [XmlElement("AES_PERSON_TBL")] public AES_PERSON_TBLComplexTypeShape[] AES_PERSON_TBL { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class AES_PERSON_TBLComplexTypeShape {
        /// <summary>
        /// All six fields of a row are optional in the XML: a null wrapper omits that field from
        /// its row only.
        /// </summary>
        public AES_STUD_TYPETypeShape AES_STUD_TYPE { get; set; }
        public ACAD_CAREERTypeShape ACAD_CAREER { get; set; }
        public ACAD_GROUPTypeShape ACAD_GROUP { get; set; }
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public CAMPUSTypeShape CAMPUS { get; set; }
        public AES_CLASS_CDTypeShape AES_CLASS_CD { get; set; }
    }
    public partial class ACAD_CAREERTypeShape { [XmlText] public string Value { get; set; } }
    public partial class ACAD_GROUPTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_CLASS_CDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_LMS_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_STUD_TYPETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape {
        /// <summary>
        /// The Updatedata reply carries only notification, read as an integer.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class Update__CompIntfc__AES_PERS_DT_UPDT_CITypeShape {
        /// <summary>
        /// Uses the suffixed EMPLIDTypeShape1 in place of EMPLIDTypeShape. A second partial
        /// declaration named EMPLIDTypeShape in this namespace would merge into the first, so the
        /// suffix keeps them as two classes.
        /// </summary>
        public EMPLIDTypeShape1 EMPLID { get; set; }
        /// <summary>
        /// Follows the same repeated-element rule as AES_PERSON_TBL: one AES_PER_ACS_ANT element
        /// per array item, and none for a null or empty array.
        /// </summary>
        [XmlElement("AES_PER_ACS_ANT")] public AES_PER_ACS_ANTComplexTypeShape1[] AES_PER_ACS_ANT { get; set; }
    }
    [XmlType(TypeName="AES_PER_ACS_ANTComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class AES_PER_ACS_ANTComplexTypeShape1 {
        /// <summary>
        /// The TypeName on this class keeps the schema type name without the 1 suffix, so the C#
        /// class name never reaches the XML. Each row repeats an EMPLID alongside the one at the
        /// top of the request.
        /// </summary>
        public EMPLIDTypeShape1 EMPLID { get; set; }
        public STRMTypeShape1 STRM { get; set; }
        public CAMPUSTypeShape1 CAMPUS { get; set; }
        public AES_CLASS_CDTypeShape1 AES_CLASS_CD { get; set; }
        public EXAM_TIME_CODETypeShape1 EXAM_TIME_CODE { get; set; }
        /// <summary>
        /// Written as xs:date, yyyy-MM-dd, with the time discarded. A wrapper that is present but
        /// whose Value was never assigned sends 0001-01-01.
        /// </summary>
        public EXAM_DTTypeShape1 EXAM_DT { get; set; }
    }
    public partial class AES_CLASS_CDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class EXAM_DTTypeShape1 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class EXAM_TIME_CODETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape1 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_PERS_DT_UPDT_CI.V1")]
    public partial class Update__CompIntfc__AES_PERS_DT_UPDT_CIResponseTypeShape {
        /// <summary>
        /// Reuses notificationTypeShape, which has no XmlType namespace of its own, so one class
        /// serves both the Updatedata and Update replies.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
}
