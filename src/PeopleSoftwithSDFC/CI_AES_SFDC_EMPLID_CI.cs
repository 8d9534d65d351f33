// Proxy for the ERP component interface CI_AES_SFDC_EMPLID_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_SFDC_EMPLID_CI_URL.
namespace IxriDor.PeopleSoftwithSDFC {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_SFDC_EMPLID_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_SFDC_EMPLID_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_SFDC_EMPLID_CI : SoapHttpClientProtocol {
        /// <summary>
        /// Each new proxy reads ERP_CI_AES_SFDC_EMPLID_CI_URL from appSettings. When the key is
        /// absent, AppSettings yields null and Url stays null until a caller assigns it, so the
        /// setting must exist before any of the three operations is invoked.
        /// </summary>
        public CI_AES_SFDC_EMPLID_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_SFDC_EMPLID_CI_URL"]; }

        /// <summary>
        /// The first argument is the SOAPAction value sent with the request. Literal use with Bare
        /// style makes the argument object itself the body's only element, named after the
        /// parameter and qualified with the Create schema namespace; the response element named in
        /// the return attribute is read back into the return type.
        /// </summary>
        [SoapDocumentMethod("CI_AES_SFDC_EMPLID_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_SFDC_EMPLID_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
        public Create__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape CI_AES_SFDC_EMPLID_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")] Create__CompIntfc__AES_SFDC_EMPLID_CITypeShape Create__CompIntfc__AES_SFDC_EMPLID_CI) {
            // Invoke looks up this method's SOAP metadata by the string name, which must equal the
            // C# method name. It serializes the one-element argument array, sends the request
            // synchronously and returns the decoded results; index 0 is the response body. A SOAP
            // fault surfaces as a SoapException instead of a return value.
            return (Create__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape)this.Invoke("CI_AES_SFDC_EMPLID_CI_C", new object[] { Create__CompIntfc__AES_SFDC_EMPLID_CI })[0];
        }

        /// <summary>
        /// The Updatedata operation works the same way as the create call, but its argument and
        /// response are bound to the Updatedata schema namespace and use their own family of
        /// classes (suffix 2 and 6) instead of the create types.
        /// </summary>
        [SoapDocumentMethod("CI_AES_SFDC_EMPLID_CI_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_SFDC_EMPLID_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
        public Updatedata__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape CI_AES_SFDC_EMPLID_CI_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_SFDC_EMPLID_CI.V1")] Updatedata__CompIntfc__AES_SFDC_EMPLID_CITypeShape Updatedata__CompIntfc__AES_SFDC_EMPLID_CI) {
            // The cast assumes the body decoded as the Updatedata response type, whose only
            // content is the numeric notification.
            return (Updatedata__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape)this.Invoke("CI_AES_SFDC_EMPLID_CI_UD", new object[] { Updatedata__CompIntfc__AES_SFDC_EMPLID_CI })[0];
        }

        /// <summary>
        /// The Update operation runs under the Update namespace with the suffix 3 and 7 classes.
        /// Unlike the Updatedata request, its opportunity rows can carry nested line and schedule
        /// arrays.
        /// </summary>
        [SoapDocumentMethod("CI_AES_SFDC_EMPLID_CI_UP.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Update__CompIntfc__AES_SFDC_EMPLID_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
        public Update__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape CI_AES_SFDC_EMPLID_CI_UP([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")] Update__CompIntfc__AES_SFDC_EMPLID_CITypeShape Update__CompIntfc__AES_SFDC_EMPLID_CI) {
            // Nothing here catches or retries, so a SoapException or a transport WebException
            // reaches the caller directly.
            return (Update__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape)this.Invoke("CI_AES_SFDC_EMPLID_CI_UP", new object[] { Update__CompIntfc__AES_SFDC_EMPLID_CI })[0];
        }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Create__CompIntfc__AES_SFDC_EMPLID_CITypeShape {
        /// <summary>
        /// XmlSerializer writes these members as child elements in declaration order, in the
        /// namespace set on the type, so reordering properties reorders the request XML. A null
        /// member is left out of the message entirely.
        /// </summary>
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        /// <summary>
        /// Each field wrapper carries its value as element text, so new AES_SFDC_EMPL_IDTypeShape {
        /// Value = "X" } becomes an AES_SFDC_EMPL_ID element containing X. A wrapper whose Value is
        /// null still writes the element, with no text.
        /// </summary>
        public AES_SFDC_EMPL_IDTypeShape AES_SFDC_EMPL_ID { get; set; }
        public STATUS1TypeShape STATUS1 { get; set; }
        /// <summary>
        /// XmlElement on the array writes each opportunity as a repeated AES_SFDC_OPPR_T sibling
        /// directly under the request element, with no container element. A null or empty array
        /// writes none, and on reading the siblings are gathered back into the array.
        /// </summary>
        [XmlElement("AES_SFDC_OPPR_T")] public AES_SFDC_OPPR_TComplexTypeShape[] AES_SFDC_OPPR_T { get; set; }
    }
    public partial class AES_LMS_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_SFDC_OPPR_TComplexTypeShape {
        /// <summary>
        /// Opportunity rows repeat the parent's keys (LMS id, EMPLID, SFDC employee id). The
        /// serializer does not copy them down, so each row's keys must be filled in by whoever
        /// builds the request.
        /// </summary>
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape AES_SFDC_OPPR_ID { get; set; }
        public BUSINESS_UNITTypeShape BUSINESS_UNIT { get; set; }
        public CRSE_IDTypeShape CRSE_ID { get; set; }
        /// <summary>
        /// The DATETIME_CREATED wrapper serializes with DataType date, so only the year-month-day
        /// part is written and any time of day is dropped. Reading it back yields midnight.
        /// </summary>
        public DATETIME_CREATEDTypeShape DATETIME_CREATED { get; set; }
        public DESCRTypeShape DESCR { get; set; }
        public DESCR30TypeShape DESCR30 { get; set; }
        public DESCR50TypeShape DESCR50 { get; set; }
        public OPRIDTypeShape OPRID { get; set; }
        public STRMTypeShape STRM { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape AES_SFD_QUOTE_NBR { get; set; }
        public DESCR10TypeShape DESCR10 { get; set; }
        public DESCR20TypeShape DESCR20 { get; set; }
        /// <summary>
        /// An opportunity's lines are nested as repeated AES_SFLM_OPR_LN elements inside each
        /// AES_SFDC_OPPR_T, giving the levels request, opportunity, line, schedule.
        /// </summary>
        [XmlElement("AES_SFLM_OPR_LN")] public AES_SFLM_OPR_LNComplexTypeShape[] AES_SFLM_OPR_LN { get; set; }
    }
    public partial class AES_SFDC_OPPR_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SFD_QUOTE_NBRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_SFLM_OPR_LNComplexTypeShape {
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape AES_SFDC_OPPR_ID { get; set; }
        public DESCR50TypeShape DESCR50 { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape AES_SFD_QUOTE_NBR { get; set; }
        /// <summary>
        /// The quote line number is a string wrapper, so leading zeros or non-digit text pass
        /// through unchanged.
        /// </summary>
        public AES_SFD_QOT_LN_NBRTypeShape AES_SFD_QOT_LN_NBR { get; set; }
        /// <summary>
        /// The four amount wrappers hold a decimal value type, so a present wrapper always writes a
        /// number: 0 when unset, otherwise invariant text such as 1250.5. Only a null wrapper
        /// leaves the amount out.
        /// </summary>
        public AMOUNTTypeShape AMOUNT { get; set; }
        public AMOUNT_1TypeShape AMOUNT_1 { get; set; }
        public AMOUNT_2TypeShape AMOUNT_2 { get; set; }
        public AMOUNT_3TypeShape AMOUNT_3 { get; set; }
        /// <summary>
        /// Schedule rows sit under each line as repeated AES_QUOT_LN_SCL elements; a null array
        /// writes none.
        /// </summary>
        [XmlElement("AES_QUOT_LN_SCL")] public AES_QUOT_LN_SCLComplexTypeShape[] AES_QUOT_LN_SCL { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_QUOT_LN_SCLComplexTypeShape {
        /// <summary>
        /// Schedule rows again carry every key from employee down to quote line, each set per row.
        /// Serialization only reads the wrappers, so one key wrapper instance can be assigned to
        /// several rows.
        /// </summary>
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape AES_SFDC_OPPR_ID { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape AES_SFD_QUOTE_NBR { get; set; }
        public AES_SFD_QOT_LN_NBRTypeShape AES_SFD_QOT_LN_NBR { get; set; }
        public AES_QUOT_LN_SCHLRTypeShape AES_QUOT_LN_SCHLR { get; set; }
        public CATEGORYTypeShape CATEGORY { get; set; }
        public CATEGORY_CDTypeShape CATEGORY_CD { get; set; }
        public CATEGORY_CD2TypeShape CATEGORY_CD2 { get; set; }
        /// <summary>
        /// DATE1 is also date-only, so its time of day is discarded on write.
        /// </summary>
        public DATE1TypeShape DATE1 { get; set; }
        /// <summary>
        /// PERCENTAGE is written exactly as given with no scaling, so whether 15 or 0.15 is sent
        /// depends on the caller.
        /// </summary>
        public PERCENTAGETypeShape PERCENTAGE { get; set; }
    }
    public partial class AES_QUOT_LN_SCHLRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CATEGORYTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CATEGORY_CDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CATEGORY_CD2TypeShape { [XmlText] public string Value { get; set; } }
    public partial class DATE1TypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class PERCENTAGETypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AES_SFD_QOT_LN_NBRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AMOUNTTypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_1TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_2TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_3TypeShape { [XmlText] public decimal Value { get; set; } }
    public partial class DESCR50TypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class BUSINESS_UNITTypeShape { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class DATETIME_CREATEDTypeShape { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DESCRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESCR10TypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESCR20TypeShape { [XmlText] public string Value { get; set; } }
    public partial class DESCR30TypeShape { [XmlText] public string Value { get; set; } }
    public partial class OPRIDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape { [XmlText] public string Value { get; set; } }
    public partial class STATUS1TypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Create__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape {
        /// <summary>
        /// The create reply holds only notification. If the service omits the element, notification
        /// stays null; its Value is an int, so non-integer text makes XmlSerializer throw while
        /// reading the reply.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_SFDC_EMPLID_CITypeShape {
        /// <summary>
        /// The Updatedata request has the same four header fields and row array as create, but it
        /// is built from separate wrapper classes (suffix 6 and 2). Create-type wrappers can't be
        /// assigned here, so values must be copied into these classes.
        /// </summary>
        public AES_LMS_IDTypeShape6 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape6 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape6 AES_SFDC_EMPL_ID { get; set; }
        public STATUS1TypeShape2 STATUS1 { get; set; }
        /// <summary>
        /// Rows are AES_SFDC_OPPR_TComplexTypeShape2, whose XmlType TypeName keeps the schema name
        /// without the suffix. They end at DESCR20 with no line array, so an Updatedata request
        /// can't carry quote lines or schedules.
        /// </summary>
        [XmlElement("AES_SFDC_OPPR_T")] public AES_SFDC_OPPR_TComplexTypeShape2[] AES_SFDC_OPPR_T { get; set; }
    }
    public partial class AES_LMS_IDTypeShape6 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape6 { [XmlText] public string Value { get; set; } }
    [XmlType(TypeName="AES_SFDC_OPPR_TComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_SFDC_OPPR_TComplexTypeShape2 {
        public AES_LMS_IDTypeShape6 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape6 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape6 AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape2 AES_SFDC_OPPR_ID { get; set; }
        public BUSINESS_UNITTypeShape2 BUSINESS_UNIT { get; set; }
        public CRSE_IDTypeShape2 CRSE_ID { get; set; }
        /// <summary>
        /// DATETIME_CREATED here also serializes as date-only and loses its time of day.
        /// </summary>
        public DATETIME_CREATEDTypeShape2 DATETIME_CREATED { get; set; }
        public DESCRTypeShape2 DESCR { get; set; }
        public DESCR30TypeShape2 DESCR30 { get; set; }
        public DESCR50TypeShape2 DESCR50 { get; set; }
        public OPRIDTypeShape2 OPRID { get; set; }
        public STRMTypeShape2 STRM { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape2 AES_SFD_QUOTE_NBR { get; set; }
        public DESCR10TypeShape2 DESCR10 { get; set; }
        /// <summary>
        /// This is the last field of an Updatedata opportunity row; lines and schedules need the
        /// create or update operation.
        /// </summary>
        public DESCR20TypeShape2 DESCR20 { get; set; }
    }
    public partial class AES_SFDC_OPPR_IDTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFD_QUOTE_NBRTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class BUSINESS_UNITTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class DATETIME_CREATEDTypeShape2 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DESCRTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class DESCR10TypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class DESCR20TypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class DESCR30TypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class DESCR50TypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape6 { [XmlText] public string Value { get; set; } }
    public partial class OPRIDTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class STATUS1TypeShape2 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape {
        /// <summary>
        /// The Updatedata reply reuses the create's notificationTypeShape, so the same null and
        /// int-parsing rules apply to it.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Update__CompIntfc__AES_SFDC_EMPLID_CITypeShape {
        /// <summary>
        /// The Update request uses its own wrapper set (suffix 7 for keys, 3 for row fields) under
        /// the Update namespace and mirrors create down to the schedule level.
        /// </summary>
        public AES_LMS_IDTypeShape7 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape7 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape7 AES_SFDC_EMPL_ID { get; set; }
        public STATUS1TypeShape3 STATUS1 { get; set; }
        /// <summary>
        /// Items are written as repeated AES_SFDC_OPPR_T siblings, as in create, each under the
        /// schema type name fixed by the row class's XmlType.
        /// </summary>
        [XmlElement("AES_SFDC_OPPR_T")] public AES_SFDC_OPPR_TComplexTypeShape3[] AES_SFDC_OPPR_T { get; set; }
    }
    public partial class AES_LMS_IDTypeShape7 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape7 { [XmlText] public string Value { get; set; } }
    [XmlType(TypeName="AES_SFDC_OPPR_TComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_SFDC_OPPR_TComplexTypeShape3 {
        public AES_LMS_IDTypeShape7 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape7 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape7 AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape3 AES_SFDC_OPPR_ID { get; set; }
        public BUSINESS_UNITTypeShape3 BUSINESS_UNIT { get; set; }
        public CRSE_IDTypeShape3 CRSE_ID { get; set; }
        /// <summary>
        /// This DATETIME_CREATED also writes only the date part.
        /// </summary>
        public DATETIME_CREATEDTypeShape3 DATETIME_CREATED { get; set; }
        public DESCRTypeShape3 DESCR { get; set; }
        public DESCR30TypeShape3 DESCR30 { get; set; }
        public DESCR50TypeShape3 DESCR50 { get; set; }
        public OPRIDTypeShape3 OPRID { get; set; }
        public STRMTypeShape3 STRM { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape3 AES_SFD_QUOTE_NBR { get; set; }
        public DESCR10TypeShape3 DESCR10 { get; set; }
        public DESCR20TypeShape3 DESCR20 { get; set; }
        /// <summary>
        /// Unlike the Updatedata rows, update rows can nest AES_SFLM_OPR_LN lines built from the
        /// suffix 3 line class.
        /// </summary>
        [XmlElement("AES_SFLM_OPR_LN")] public AES_SFLM_OPR_LNComplexTypeShape3[] AES_SFLM_OPR_LN { get; set; }
    }
    public partial class AES_SFDC_OPPR_IDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFD_QUOTE_NBRTypeShape3 { [XmlText] public string Value { get; set; } }
    [XmlType(TypeName="AES_SFLM_OPR_LNComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_SFLM_OPR_LNComplexTypeShape3 {
        public AES_LMS_IDTypeShape7 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape7 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape7 AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape3 AES_SFDC_OPPR_ID { get; set; }
        public DESCR50TypeShape3 DESCR50 { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape3 AES_SFD_QUOTE_NBR { get; set; }
        public AES_SFD_QOT_LN_NBRTypeShape3 AES_SFD_QOT_LN_NBR { get; set; }
        /// <summary>
        /// An amount wrapper that exists but whose Value was never set is written as 0. Leave the
        /// wrapper null to omit an amount rather than send zero.
        /// </summary>
        public AMOUNTTypeShape3 AMOUNT { get; set; }
        public AMOUNT_1TypeShape3 AMOUNT_1 { get; set; }
        public AMOUNT_2TypeShape3 AMOUNT_2 { get; set; }
        public AMOUNT_3TypeShape3 AMOUNT_3 { get; set; }
        /// <summary>
        /// Schedule rows are nested under each line as repeated AES_QUOT_LN_SCL elements.
        /// </summary>
        [XmlElement("AES_QUOT_LN_SCL")] public AES_QUOT_LN_SCLComplexTypeShape3[] AES_QUOT_LN_SCL { get; set; }
    }
    [XmlType(TypeName="AES_QUOT_LN_SCLComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class AES_QUOT_LN_SCLComplexTypeShape3 {
        public AES_LMS_IDTypeShape7 AES_LMS_ID { get; set; }
        public EMPLIDTypeShape7 EMPLID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape7 AES_SFDC_EMPL_ID { get; set; }
        public AES_SFDC_OPPR_IDTypeShape3 AES_SFDC_OPPR_ID { get; set; }
        public AES_SFD_QUOTE_NBRTypeShape3 AES_SFD_QUOTE_NBR { get; set; }
        public AES_SFD_QOT_LN_NBRTypeShape3 AES_SFD_QOT_LN_NBR { get; set; }
        public AES_QUOT_LN_SCHLRTypeShape3 AES_QUOT_LN_SCHLR { get; set; }
        public CATEGORYTypeShape3 CATEGORY { get; set; }
        public CATEGORY_CDTypeShape3 CATEGORY_CD { get; set; }
        public CATEGORY_CD2TypeShape3 CATEGORY_CD2 { get; set; }
        /// <summary>
        /// DATE1 keeps only its date part.
        /// </summary>
        public DATE1TypeShape3 DATE1 { get; set; }
        /// <summary>
        /// PERCENTAGE passes the decimal through unscaled.
        /// </summary>
        public PERCENTAGETypeShape3 PERCENTAGE { get; set; }
    }
    public partial class AES_QUOT_LN_SCHLRTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFD_QOT_LN_NBRTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class CATEGORYTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class CATEGORY_CDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class CATEGORY_CD2TypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class DATE1TypeShape3 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class EMPLIDTypeShape7 { [XmlText] public string Value { get; set; } }
    public partial class PERCENTAGETypeShape3 { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNTTypeShape3 { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_1TypeShape3 { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_2TypeShape3 { [XmlText] public decimal Value { get; set; } }
    public partial class AMOUNT_3TypeShape3 { [XmlText] public decimal Value { get; set; } }
    public partial class DESCR50TypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class BUSINESS_UNITTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class CRSE_IDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class DATETIME_CREATEDTypeShape3 { [XmlText(DataType="date")] public System.DateTime Value { get; set; } }
    public partial class DESCRTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class DESCR10TypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class DESCR20TypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class DESCR30TypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class OPRIDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class STRMTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class STATUS1TypeShape3 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_SFDC_EMPLID_CI.V1")]
    public partial class Update__CompIntfc__AES_SFDC_EMPLID_CIResponseTypeShape {
        /// <summary>
        /// The update reply also carries only the integer notification, which is null when the
        /// element is absent.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
}
