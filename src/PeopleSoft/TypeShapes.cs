// Types the enrolment component-interface client (service.cs, Reference.cs) names but which were missing.
// This client has no caller; the shapes carry their text value only.
namespace IxriDor.PeopleSoft {
    using System.Xml.Serialization;

    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class EMPLIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class CENTER_TYPETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class CLASS_NBRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class NAME_DISPLAYTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class BUSINESS_UNITTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class DESCRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class AES_BRANCHTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class AES_FRANCHISEETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class PHONETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class EMAIL_ADDRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class BIRTHDATETypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class CRSE_IDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class DESCR1TypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class CRSE_ATTRTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class STRMTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class STDNT_ENRL_STATUSTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class ENRL_ADD_DTTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class ACAD_GROUPTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")] public partial class ACAD_CAREERTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")] public partial class StatusCodeTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")] public partial class MessageSetIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")] public partial class MessageIDTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")] public partial class DefaultMessageTypeShape { [XmlText] public string Value { get; set; } }
    [XmlType(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")] public partial class MessageParametersComplexTypeShape { }

    public partial class CI_CI_AES_ENRL_RCC_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the array passed in on completion; element 0 is the typed response, and Result
        /// reads it by index with no length check.
        /// </summary>
        private object[] results;
        /// <summary>
        /// Unlike the event-args constructors in the other proxies, which are internal, this one is
        /// public, so code outside the assembly can create instances. The exception, cancelled flag
        /// and userState are kept by AsyncCompletedEventArgs and exposed as Error, Cancelled and
        /// UserState.
        /// </summary>
        public CI_CI_AES_ENRL_RCC_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs first: a cancelled call throws InvalidOperationException,
        /// and a failed one throws TargetInvocationException with Error as its inner exception. So
        /// the array is read only after a normal completion. For example, args built with results
        /// holding one response, a null exception and cancelled false return that response. The
        /// same args built with cancelled true throw before the array is touched. If element 0
        /// holds some other type, the cast throws InvalidCastException. A null element 0 simply
        /// yields null, and an empty or null array throws on the index instead.
        /// </summary>
        public Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape Result { get { this.RaiseExceptionIfNecessary(); return (Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape)this.results[0]; } }
    }
}
