// Proxy for the ERP component interface CI_AES_ONLINE_PG_CI (web reference, SOAP document/literal).
// Only the methods and members the callers use. Endpoint URL: app setting ERP_CI_AES_ONLINE_PG_CI_URL.
namespace IxriDor.AdmissionForm {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="CI_AES_ONLINE_PG_CI_Binding", Namespace="http://xmlns.oracle.com/Enterprise/Tools/services/CI_AES_ONLINE_PG_CI")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CI_AES_ONLINE_PG_CI : SoapHttpClientProtocol {
        /// <summary>
        /// The endpoint is read from configuration once, in the constructor, so each new proxy
        /// takes the current ERP_CI_AES_ONLINE_PG_CI_URL value. An instance that already exists
        /// keeps its Url until a caller assigns the property again.
        /// </summary>
        public CI_AES_ONLINE_PG_CI() { this.Url = System.Configuration.ConfigurationManager.AppSettings["ERP_CI_AES_ONLINE_PG_CI_URL"]; }

        /// <summary>
        /// The first argument is the SOAPAction header sent with this call. Literal use with Bare
        /// style puts the request object directly into the SOAP body as its only child, with no
        /// wrapper element named after the method. The element name and namespace therefore come
        /// from the parameter and return attributes on the method.
        /// </summary>
        [SoapDocumentMethod("CI_AES_ONLINE_PG_CI_C.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Create__CompIntfc__AES_ONLINE_PG_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ONLINE_PG_CI.V1")]
        public Create__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape CI_AES_ONLINE_PG_CI_C([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ONLINE_PG_CI.V1")] Create__CompIntfc__AES_ONLINE_PG_CITypeShape Create__CompIntfc__AES_ONLINE_PG_CI) {
            // Invoke finds the call's metadata by this method-name string, so the string must stay
            // equal to the C# method name. With Bare style the reply holds one element, which is
            // deserialized into the response shape at index 0 of the returned array.
            return (Create__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.Invoke("CI_AES_ONLINE_PG_CI_C", new object[] { Create__CompIntfc__AES_ONLINE_PG_CI })[0];
        }

        /// <summary>
        /// This call follows the create pattern, but uses the get action and the get schema
        /// namespace. The request carries only the three key fields, and the reply carries the
        /// matching form rows.
        /// </summary>
        [SoapDocumentMethod("CI_AES_ONLINE_PG_CI_G.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Get__CompIntfc__AES_ONLINE_PG_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_ONLINE_PG_CI.V1")]
        public Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape CI_AES_ONLINE_PG_CI_G([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_ONLINE_PG_CI.V1")] Get__CompIntfc__AES_ONLINE_PG_CITypeShape Get__CompIntfc__AES_ONLINE_PG_CI) {
            // Returns the deserialized get reply. Its rows are AES_ADMFORM_TBLComplexTypeShape5
            // objects, which map only two of each row's elements.
            return (Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.Invoke("CI_AES_ONLINE_PG_CI_G", new object[] { Get__CompIntfc__AES_ONLINE_PG_CI })[0];
        }

        /// <summary>
        /// The UD action takes a request of Updatedata shape. Its rows have the same ten fields as
        /// the create rows but belong to the Updatedata namespace, so create row objects cannot be
        /// passed here.
        /// </summary>
        [SoapDocumentMethod("CI_AES_ONLINE_PG_CI_UD.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Updatedata__CompIntfc__AES_ONLINE_PG_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_ONLINE_PG_CI.V1")]
        public Updatedata__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape CI_AES_ONLINE_PG_CI_UD([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_ONLINE_PG_CI.V1")] Updatedata__CompIntfc__AES_ONLINE_PG_CITypeShape Updatedata__CompIntfc__AES_ONLINE_PG_CI) {
            // As in the other calls, the string must match the method name, and the single reply
            // element is the response that carries only notification.
            return (Updatedata__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.Invoke("CI_AES_ONLINE_PG_CI_UD", new object[] { Updatedata__CompIntfc__AES_ONLINE_PG_CI })[0];
        }

        /// <summary>
        /// UP differs from UD only in its request shape: its rows, of type
        /// AES_ADMFORM_TBLComplexTypeShape3, add the AES_OTP element.
        /// </summary>
        [SoapDocumentMethod("CI_AES_ONLINE_PG_CI_UP.V1", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("Update__CompIntfc__AES_ONLINE_PG_CIResponse", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_ONLINE_PG_CI.V1")]
        public Update__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape CI_AES_ONLINE_PG_CI_UP([XmlElement(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_ONLINE_PG_CI.V1")] Update__CompIntfc__AES_ONLINE_PG_CITypeShape Update__CompIntfc__AES_ONLINE_PG_CI) {
            // Returns the UP reply, which, like the create and UD replies, maps nothing but
            // notification.
            return (Update__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.Invoke("CI_AES_ONLINE_PG_CI_UP", new object[] { Update__CompIntfc__AES_ONLINE_PG_CI })[0];
        }
    }

    public partial class CI_AES_ONLINE_PG_CI_CCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the raw result array passed in when the asynchronous call completes; index 0 is
        /// the reply object.
        /// </summary>
        private object[] results;
        /// <summary>
        /// The error, the cancelled flag and the user state go to the base class, which Result
        /// checks before it touches the array.
        /// </summary>
        internal CI_AES_ONLINE_PG_CI_CCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Reading Result first calls RaiseExceptionIfNecessary. If the call failed, this throws
        /// with the error as the inner exception; if the call was cancelled, it throws instead of
        /// returning. Only a completed call reaches the cast of element 0.
        /// </summary>
        public Create__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Create__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_ONLINE_PG_CI_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ONLINE_PG_CI_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Returns element 0 as a plain object with no cast, so callers must cast it themselves. It
        /// throws on error or cancellation, just like the typed variants.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }

    public partial class CI_AES_ONLINE_PG_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ONLINE_PG_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Typed result of the get call, returned only after the base class has checked for error
        /// or cancellation.
        /// </summary>
        public Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_ONLINE_PG_CI_UDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ONLINE_PG_CI_UDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Typed UD reply, guarded by the same error and cancellation check before element 0 is
        /// cast.
        /// </summary>
        public Updatedata__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Updatedata__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.results[0]; } }
    }

    public partial class CI_AES_ONLINE_PG_CI_UPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_ONLINE_PG_CI_UPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Typed UP reply, read under the same rule: a failed or cancelled call throws instead of
        /// returning.
        /// </summary>
        public Update__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Update__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape)this.results[0]; } }
    }

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Create__CompIntfc__AES_ONLINE_PG_CITypeShape {
        /// <summary>
        /// Each field is a wrapper class whose Value is written as the element's text. Setting
        /// EMPLID to a wrapper with Value "X" produces an EMPLID element containing X. Leaving the
        /// wrapper null leaves the element out of the request entirely.
        /// </summary>
        public EMPLIDTypeShape EMPLID { get; set; }
        public AES_LMS_IDTypeShape AES_LMS_ID { get; set; }
        /// <summary>
        /// A wrapper whose Value is null is still written, as an empty element. This differs from a
        /// null wrapper, which writes nothing.
        /// </summary>
        public AES_SFDC_EMPL_IDTypeShape AES_SFDC_EMPL_ID { get; set; }
        /// <summary>
        /// XmlElement on an array flattens it: each row is written as its own AES_ADMFORM_TBL
        /// element directly under the request, with no enclosing list element. Two rows therefore
        /// give two sibling AES_ADMFORM_TBL elements, and a null or empty array writes none.
        /// </summary>
        [XmlElement("AES_ADMFORM_TBL")] public AES_ADMFORM_TBLComplexTypeShape[] AES_ADMFORM_TBL { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class AES_ADMFORM_TBLComplexTypeShape {
        /// <summary>
        /// Every row field here is a string wrapper, so the status, coordinates and paths are sent
        /// exactly as the caller formats them. Nothing in this class checks or converts them.
        /// </summary>
        public AES_FORM_STATUSTypeShape AES_FORM_STATUS { get; set; }
        public AES_IP_ADDRESSTypeShape AES_IP_ADDRESS { get; set; }
        /// <summary>
        /// Latitude travels as text, so the caller decides the decimal separator and the precision.
        /// A value such as 12.345678 reaches the service unchanged.
        /// </summary>
        public AES_LATITUDETypeShape AES_LATITUDE { get; set; }
        public AES_LONGITUDETypeShape AES_LONGITUDE { get; set; }
        public AES_PDF_LINK_IDTypeShape AES_PDF_LINK_ID { get; set; }
        public AES_S3_PDF_PATHTypeShape AES_S3_PDF_PATH { get; set; }
        public AES_SESSIONTypeShape AES_SESSION { get; set; }
        public AES_STUDENT_PHOTOTypeShape AES_STUDENT_PHOTO { get; set; }
        /// <summary>
        /// ADM_APPL_NBR and AES_SFDC_OPPR_ID are the only row fields that the get reply also maps,
        /// in AES_ADMFORM_TBLComplexTypeShape5.
        /// </summary>
        public ADM_APPL_NBRTypeShape ADM_APPL_NBR { get; set; }
        public AES_SFDC_OPPR_IDTypeShape AES_SFDC_OPPR_ID { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_FORM_STATUSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_IP_ADDRESSTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_LATITUDETypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_LONGITUDETypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_PDF_LINK_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_S3_PDF_PATHTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SESSIONTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_STUDENT_PHOTOTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_LMS_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Create__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Create__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape {
        /// <summary>
        /// The reply is reduced to one integer, and XmlSerializer skips any other elements the
        /// service returns. If the notification text is empty or is not an integer, deserialization
        /// fails, and with it the call.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    public partial class notificationTypeShape { [XmlText] public int Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Get__CompIntfc__AES_ONLINE_PG_CITypeShape {
        /// <summary>
        /// The get request uses its own wrapper types, with suffix 4, because they belong to the
        /// get schema. The create wrappers with the same element names are separate classes and
        /// cannot be assigned here.
        /// </summary>
        public EMPLIDTypeShape4 EMPLID { get; set; }
        public AES_LMS_IDTypeShape4 AES_LMS_ID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape4 AES_SFDC_EMPL_ID { get; set; }
    }
    public partial class AES_LMS_IDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape4 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape4 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape {
        /// <summary>
        /// Flattened like the create rows: each AES_ADMFORM_TBL element in the reply becomes one
        /// array item, in document order.
        /// </summary>
        [XmlElement("AES_ADMFORM_TBL")] public AES_ADMFORM_TBLComplexTypeShape5[] AES_ADMFORM_TBL { get; set; }
    }
    [XmlType(TypeName="AES_ADMFORM_TBLComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Get__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class AES_ADMFORM_TBLComplexTypeShape5 {
        /// <summary>
        /// Only the application number and the opportunity id are read from each returned row; the
        /// row's other elements are dropped during deserialization.
        /// </summary>
        public ADM_APPL_NBRTypeShape5 ADM_APPL_NBR { get; set; }
        public AES_SFDC_OPPR_IDTypeShape5 AES_SFDC_OPPR_ID { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape5 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_IDTypeShape5 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_ONLINE_PG_CITypeShape {
        /// <summary>
        /// Carries the same three key fields as the create request, but typed with the suffix 6
        /// wrappers of the Updatedata schema.
        /// </summary>
        public EMPLIDTypeShape6 EMPLID { get; set; }
        public AES_LMS_IDTypeShape6 AES_LMS_ID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape6 AES_SFDC_EMPL_ID { get; set; }
        /// <summary>
        /// Rows are sent as repeated AES_ADMFORM_TBL elements, one per array item, as in the create
        /// request.
        /// </summary>
        [XmlElement("AES_ADMFORM_TBL")] public AES_ADMFORM_TBLComplexTypeShape2[] AES_ADMFORM_TBL { get; set; }
    }
    [XmlType(TypeName="AES_ADMFORM_TBLComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class AES_ADMFORM_TBLComplexTypeShape2 {
        /// <summary>
        /// TypeName keeps the XML type name equal to the create row's, while the class name carries
        /// suffix 2 so both classes can exist in one CLR namespace. The field list mirrors the
        /// create row one for one.
        /// </summary>
        public AES_FORM_STATUSTypeShape2 AES_FORM_STATUS { get; set; }
        public AES_IP_ADDRESSTypeShape2 AES_IP_ADDRESS { get; set; }
        public AES_LATITUDETypeShape2 AES_LATITUDE { get; set; }
        public AES_LONGITUDETypeShape2 AES_LONGITUDE { get; set; }
        public AES_PDF_LINK_IDTypeShape2 AES_PDF_LINK_ID { get; set; }
        public AES_S3_PDF_PATHTypeShape2 AES_S3_PDF_PATH { get; set; }
        public AES_SESSIONTypeShape2 AES_SESSION { get; set; }
        public AES_STUDENT_PHOTOTypeShape2 AES_STUDENT_PHOTO { get; set; }
        public ADM_APPL_NBRTypeShape2 ADM_APPL_NBR { get; set; }
        /// <summary>
        /// These are the same two identifiers that the get reply returns per row, so values read
        /// from a get can be copied into these wrappers.
        /// </summary>
        public AES_SFDC_OPPR_IDTypeShape2 AES_SFDC_OPPR_ID { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_FORM_STATUSTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_IP_ADDRESSTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_LATITUDETypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_LONGITUDETypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_PDF_LINK_IDTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_S3_PDF_PATHTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_SESSIONTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_IDTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_STUDENT_PHOTOTypeShape2 { [XmlText] public string Value { get; set; } }
    public partial class AES_LMS_IDTypeShape6 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape6 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape6 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Updatedata__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Updatedata__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape {
        /// <summary>
        /// Shares notificationTypeShape with the create and update replies, so any change to that
        /// class affects all three calls.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Update__CompIntfc__AES_ONLINE_PG_CITypeShape {
        /// <summary>
        /// Uses the suffix 7 wrappers, which belong to the update schema.
        /// </summary>
        public EMPLIDTypeShape7 EMPLID { get; set; }
        public AES_LMS_IDTypeShape7 AES_LMS_ID { get; set; }
        public AES_SFDC_EMPL_IDTypeShape7 AES_SFDC_EMPL_ID { get; set; }
        /// <summary>
        /// Flattened array as in the other requests; a null or empty array sends no rows.
        /// </summary>
        [XmlElement("AES_ADMFORM_TBL")] public AES_ADMFORM_TBLComplexTypeShape3[] AES_ADMFORM_TBL { get; set; }
    }
    [XmlType(TypeName="AES_ADMFORM_TBLComplexTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class AES_ADMFORM_TBLComplexTypeShape3 {
        /// <summary>
        /// Uses suffix 3 row wrappers for the update schema, with the same string fields as UD plus
        /// AES_OTP.
        /// </summary>
        public AES_FORM_STATUSTypeShape3 AES_FORM_STATUS { get; set; }
        public AES_IP_ADDRESSTypeShape3 AES_IP_ADDRESS { get; set; }
        public AES_LATITUDETypeShape3 AES_LATITUDE { get; set; }
        public AES_LONGITUDETypeShape3 AES_LONGITUDE { get; set; }
        public AES_PDF_LINK_IDTypeShape3 AES_PDF_LINK_ID { get; set; }
        public AES_S3_PDF_PATHTypeShape3 AES_S3_PDF_PATH { get; set; }
        public AES_SESSIONTypeShape3 AES_SESSION { get; set; }
        public AES_STUDENT_PHOTOTypeShape3 AES_STUDENT_PHOTO { get; set; }
        public ADM_APPL_NBRTypeShape3 ADM_APPL_NBR { get; set; }
        public AES_SFDC_OPPR_IDTypeShape3 AES_SFDC_OPPR_ID { get; set; }
        /// <summary>
        /// Unlike every other row field, AES_OTP carries an int, so a set wrapper always writes a
        /// number. A code entered as "0423" must be parsed first and is sent as 423, which loses
        /// the leading zero.
        /// </summary>
        public AES_OTPTypeShape3 AES_OTP { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_FORM_STATUSTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_IP_ADDRESSTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_LATITUDETypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_LONGITUDETypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_OTPTypeShape3 { [XmlText] public int Value { get; set; } }
    public partial class AES_PDF_LINK_IDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_S3_PDF_PATHTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_SESSIONTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_IDTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_STUDENT_PHOTOTypeShape3 { [XmlText] public string Value { get; set; } }
    public partial class AES_LMS_IDTypeShape7 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_EMPL_IDTypeShape7 { [XmlText] public string Value { get; set; } }
    public partial class EMPLIDTypeShape7 { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/Update__CompIntfc__AES_ONLINE_PG_CI.V1")]
    public partial class Update__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape {
        /// <summary>
        /// Maps only notification from the UP reply, the same shape as the create and UD replies.
        /// </summary>
        public notificationTypeShape notification { get; set; }
    }
    [XmlType(TypeName="AES_ADMFORM_TBLComplexTypeShape")]
    public partial class AES_ADMFORM_TBLComplexTypeShape1 {
        /// <summary>
        /// Has the same eleven fields as the update row, including the int AES_OTP. Its XmlType
        /// gives a type name but no namespace, so it is not tied to any of the operation schemas
        /// that the four calls use.
        /// </summary>
        public AES_FORM_STATUSTypeShape1 AES_FORM_STATUS { get; set; }
        public AES_IP_ADDRESSTypeShape1 AES_IP_ADDRESS { get; set; }
        public AES_LATITUDETypeShape1 AES_LATITUDE { get; set; }
        public AES_LONGITUDETypeShape1 AES_LONGITUDE { get; set; }
        public AES_PDF_LINK_IDTypeShape1 AES_PDF_LINK_ID { get; set; }
        public AES_S3_PDF_PATHTypeShape1 AES_S3_PDF_PATH { get; set; }
        public AES_SESSIONTypeShape1 AES_SESSION { get; set; }
        public AES_STUDENT_PHOTOTypeShape1 AES_STUDENT_PHOTO { get; set; }
        public ADM_APPL_NBRTypeShape1 ADM_APPL_NBR { get; set; }
        public AES_SFDC_OPPR_IDTypeShape1 AES_SFDC_OPPR_ID { get; set; }
        /// <summary>
        /// AES_OTP is an int here, as in the update row, so the same loss of leading zeros applies.
        /// </summary>
        public AES_OTPTypeShape1 AES_OTP { get; set; }
    }
    public partial class ADM_APPL_NBRTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_FORM_STATUSTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_IP_ADDRESSTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_LATITUDETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_LONGITUDETypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_OTPTypeShape1 { [XmlText] public int Value { get; set; } }
    public partial class AES_PDF_LINK_IDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_S3_PDF_PATHTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_SESSIONTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_SFDC_OPPR_IDTypeShape1 { [XmlText] public string Value { get; set; } }
    public partial class AES_STUDENT_PHOTOTypeShape1 { [XmlText] public string Value { get; set; } }
}
