// Proxy for the ERP component interface CI_AES_RFND_FORM_CMP_CI_V (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_RFND_FORM_CMP_CI_V_URL.
namespace IxriDor.WebRefundRequest {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_RFND_FORM_CMP_CI_V_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_RFND_FORM_CMP_CI_V")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_RFND_FORM_CMP_CI_V : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint is read from its own app setting when the proxy is built. All three
        /// operations below post to this one Url, so a single instance can serve Create, Get and
        /// Updatedata calls in any order.
        /// </summary>
        public CI_AES_RFND_FORM_CMP_CI_V() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_RFND_FORM_CMP_CI_V_URL"]; }

        /// <summary>
        /// For Create, the request and reply elements share the M983754.V1 schema namespace. Get
        /// and Updatedata each use a namespace named after their own operation instead. Editing any
        /// of these strings breaks the match with the service's messages, because Bare style sends
        /// the object as the body element with no wrapper.
        /// </summary>
        [SoapDocumentMethod("CI_AES_RFND_FORM_CMP_CI_V_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1Response", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")]
        public Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape CI_AES_RFND_FORM_CMP_CI_V_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")] Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1) {
            // The name passed to Invoke must equal this method's name, since Invoke finds the
            // serialization attributes through it. Element 0 of its output array is the reply
            // object.
            return (Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape)this.Invoke("CI_AES_RFND_FORM_CMP_CI_V_C", new object[] { Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1 })[0];
        }

        /// <summary>
        /// Get sends the same key fields as Create and receives one flat record, described by the
        /// response shape below. A SOAP fault surfaces as SoapException, not as an empty reply.
        /// </summary>
        [SoapDocumentMethod("CI_AES_RFND_FORM_CMP_CI_V_G.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1Response", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
        public Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape CI_AES_RFND_FORM_CMP_CI_V_G([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")] Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1) {
            return (Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape)this.Invoke("CI_AES_RFND_FORM_CMP_CI_V_G", new object[] { Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1 })[0];
        }

        /// <summary>
        /// Updatedata sends the key fields plus AES_WEB_RFND_RQNUM and AES_WB_RFND_STATUS. Its
        /// reply carries only notification.
        /// </summary>
        [SoapDocumentMethod("CI_AES_RFND_FORM_CMP_CI_V_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1Response", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
        public Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape CI_AES_RFND_FORM_CMP_CI_V_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")] Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1) {
            return (Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape)this.Invoke("CI_AES_RFND_FORM_CMP_CI_V_UD", new object[] { Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1 })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")]
    public partial class Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape {
        /// <summary>
        /// The key elements are written in declaration order, and a property left null is left out
        /// of the request. These wrappers carry no namespace of their own, so their elements take
        /// this type's namespace.
        /// </summary>
        public BUSINESS_UNITTypeShape BUSINESS_UNIT { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public CASHIER_OFFICETypeShape CASHIER_OFFICE { get; set; }
        public CAMPUSTypeShape CAMPUS { get; set; }
        public STRMTypeShape STRM { get; set; }
        public CRSE_IDTypeShape CRSE_ID { get; set; }
        /// <summary>
        /// The wrapper holds an int, so a wrapper that is present but has no value set sends 0.
        /// Leave the property null to send no element at all.
        /// </summary>
        public CRSE_OFFER_NBRTypeShape CRSE_OFFER_NBR { get; set; }
    }
    public partial class BUSINESS_UNITTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CASHIER_OFFICETypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_OFFER_NBRTypeShape { [XmlText] public int Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape { [XmlText] public string Value { get; set; } }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")]
    public partial class detailComplexTypeShape {
        public AES_RFND_FORM_CMP_CI_V1ComplexTypeShape AES_RFND_FORM_CMP_CI_V1 { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")]
    public partial class AES_RFND_FORM_CMP_CI_V1ComplexTypeShape {
        /// <summary>
        /// EMPLIDTypeShape1 is a separate class from EMPLIDTypeShape, so a wrapper built for the
        /// Create request cannot be assigned here.
        /// </summary>
        public EMPLIDTypeShape1 EMPLID { get; set; }
    }
    public partial class EMPLIDTypeShape1 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
    public partial class Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape {
        /// <summary>
        /// Get's request repeats Create's key fields but in numbered wrapper classes of its own and
        /// under the Get namespace. Wrappers built for a Create call will not compile here; build
        /// new ones holding the same values.
        /// </summary>
        public BUSINESS_UNITTypeShape4 BUSINESS_UNIT { get; set; }
        public EMPLIDTypeShape4 EMPLID { get; set; }
        public CASHIER_OFFICETypeShape4 CASHIER_OFFICE { get; set; }
        public CAMPUSTypeShape4 CAMPUS { get; set; }
        public STRMTypeShape4 STRM { get; set; }
        public CRSE_IDTypeShape4 CRSE_ID { get; set; }
        public CRSE_OFFER_NBRTypeShape4 CRSE_OFFER_NBR { get; set; }
    }
    public partial class BUSINESS_UNITTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class CASHIER_OFFICETypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_OFFER_NBRTypeShape4 { [XmlText] public int Value { get; set; } }
    public partial class EMPLIDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape4 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
    public partial class Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape {
        /// <summary>
        /// Any element missing from the reply leaves its property null, so check each wrapper
        /// before reading its Value. EMPLID reuses the wrapper class of the Create request.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public NAME_DISPLAYTypeShape NAME_DISPLAY { get; set; }
        public EMAIL_ADDRTypeShape EMAIL_ADDR { get; set; }
        public PHONETypeShape PHONE { get; set; }
        public PHONE1TypeShape PHONE1 { get; set; }
        public AES_FATHER_NAMETypeShape AES_FATHER_NAME { get; set; }
        public AES_REFUND_REASONTypeShape AES_REFUND_REASON { get; set; }
        public DESCR1TypeShape DESCR1 { get; set; }
        public DESTINATIONTypeShape DESTINATION { get; set; }
        public OPRIDTypeShape OPRID { get; set; }
        public OPRDEFNDESCTypeShape OPRDEFNDESC { get; set; }
        /// <summary>
        /// With DataType date, the serializer reads xs:date text such as 2020-01-31. The resulting
        /// DateTime holds no time of day, and any time part would not be sent.
        /// </summary>
        public RECEIPT_DTTypeShape RECEIPT_DT { get; set; }
        public DATE1TypeShape DATE1 { get; set; }
        public DATE3TypeShape DATE3 { get; set; }
        public DATEDTypeShape DATED { get; set; }
        public START_DATETypeShape START_DATE { get; set; }
        public END_DATETypeShape END_DATE { get; set; }
        /// <summary>
        /// The day counts are whole numbers; text that does not parse as int makes deserialization
        /// of the whole reply throw.
        /// </summary>
        public DAYS_BEFORETypeShape DAYS_BEFORE { get; set; }
        public DAYS_AFTERTypeShape DAYS_AFTER { get; set; }
        public ADJUST_DATETypeShape ADJUST_DATE { get; set; }
        public ADJUST_DATE1TypeShape ADJUST_DATE1 { get; set; }
        public ADJUST_DATE2TypeShape ADJUST_DATE2 { get; set; }
        public ACTION_DATETypeShape ACTION_DATE { get; set; }
        /// <summary>
        /// Amounts are decimal, so a value such as 0.10 keeps its exact digits without binary
        /// floating-point rounding. An amount element with empty text cannot be parsed as decimal,
        /// and deserialization throws.
        /// </summary>
        public AMTTypeShape AMT { get; set; }
        public AMT1TypeShape AMT1 { get; set; }
        public AMT2TypeShape AMT2 { get; set; }
        public AMT3TypeShape AMT3 { get; set; }
        public AMT4TypeShape AMT4 { get; set; }
        public AMT5TypeShape AMT5 { get; set; }
        public AMT6TypeShape AMT6 { get; set; }
        public AES_AMT_TOT1TypeShape AES_AMT_TOT1 { get; set; }
        public AES_AMT_TOT2TypeShape AES_AMT_TOT2 { get; set; }
        public REFUND_AMTTypeShape REFUND_AMT { get; set; }
    }
    public partial class NAME_DISPLAYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMAIL_ADDRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class PHONETypeShape { [XmlText] public string Value { get; set; } }
    public partial class PHONE1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_FATHER_NAMETypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_REFUND_REASONTypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESCR1TypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESTINATIONTypeShape { [XmlText] public string Value { get; set; } }
    public partial class OPRIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class OPRDEFNDESCTypeShape { [XmlText] public string Value { get; set; } }
    public partial class RECEIPT_DTTypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DATE1TypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DATE3TypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DATEDTypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class START_DATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class END_DATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DAYS_BEFORETypeShape { [XmlText] public int Value { get; set; } }
    public partial class DAYS_AFTERTypeShape { [XmlText] public int Value { get; set; } }
    public partial class ADJUST_DATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class ADJUST_DATE1TypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class ADJUST_DATE2TypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class ACTION_DATETypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class AMTTypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT1TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT2TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT3TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT4TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT5TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMT6TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AES_AMT_TOT1TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AES_AMT_TOT2TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class REFUND_AMTTypeShape { [XmlText] public decimal Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
    public partial class Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape {
        /// <summary>
        /// Updatedata's request uses its own numbered wrappers (5, and 6 for EMPLID) for the same
        /// key fields, followed by the two fields that select and set the refund request's status.
        /// </summary>
        public BUSINESS_UNITTypeShape5 BUSINESS_UNIT { get; set; }
        public EMPLIDTypeShape6 EMPLID { get; set; }
        public CASHIER_OFFICETypeShape5 CASHIER_OFFICE { get; set; }
        public CAMPUSTypeShape5 CAMPUS { get; set; }
        public STRMTypeShape5 STRM { get; set; }
        public CRSE_IDTypeShape5 CRSE_ID { get; set; }
        public CRSE_OFFER_NBRTypeShape5 CRSE_OFFER_NBR { get; set; }
        /// <summary>
        /// AES_WEB_RFND_RQNUM is written as int text; a wrapper that is present with no Value set
        /// sends 0.
        /// </summary>
        public AES_WEB_RFND_RQNUMTypeShape2 AES_WEB_RFND_RQNUM { get; set; }
        public AES_WB_RFND_STATUSTypeShape2 AES_WB_RFND_STATUS { get; set; }
    }
    public partial class AES_WB_RFND_STATUSTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_WEB_RFND_RQNUMTypeShape2 { [XmlText] public int Value { get; set; } }
    public partial class BUSINESS_UNITTypeShape5 { [XmlText] public string Value { get; set; } }
    public partial class CAMPUSTypeShape5 { [XmlText] public string Value { get; set; } }
    public partial class CASHIER_OFFICETypeShape5 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape5 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_OFFER_NBRTypeShape5 { [XmlText] public int Value { get; set; } }
    public partial class EMPLIDTypeShape6 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape5 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1.V1")]
    public partial class Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape {
        /// <summary>
        /// This is the same int-wrapping notificationTypeShape declared with the Create shapes. It
        /// stays null when the reply has no notification element.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
}
