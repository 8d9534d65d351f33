using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace IxriDor.PeopleSoftApplication
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagetextTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class messagetextTypeShape2
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagenumberTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class messagenumberTypeShape2
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagesetnumberTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class messagesetnumberTypeShape2
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "typeTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class typeTypeShape2
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagesComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class messagesComplexTypeShape2
    {

        private typeTypeShape2 typeField;

        private messagesetnumberTypeShape2 messagesetnumberField;

        private messagenumberTypeShape2 messagenumberField;

        private messagetextTypeShape2 messagetextField;

        private explaintextTypeShape2 explaintextField;

        /// <remarks/>
        public typeTypeShape2 type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public messagesetnumberTypeShape2 messagesetnumber
        {
            get
            {
                return this.messagesetnumberField;
            }
            set
            {
                this.messagesetnumberField = value;
            }
        }

        /// <remarks/>
        public messagenumberTypeShape2 messagenumber
        {
            get
            {
                return this.messagenumberField;
            }
            set
            {
                this.messagenumberField = value;
            }
        }

        /// <remarks/>
        public messagetextTypeShape2 messagetext
        {
            get
            {
                return this.messagetextField;
            }
            set
            {
                this.messagetextField = value;
            }
        }

        /// <remarks/>
        public explaintextTypeShape2 explaintext
        {
            get
            {
                return this.explaintextField;
            }
            set
            {
                this.explaintextField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "notificationTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class notificationTypeShape2
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M968800.V1")]
    public partial class Update__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape
    {

        private notificationTypeShape2 notificationField;

        private messagesComplexTypeShape2[] detailField;

        /// <remarks/>
        public notificationTypeShape2 notification
        {
            get
            {
                return this.notificationField;
            }
            set
            {
                this.notificationField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("messages", IsNullable = false)]
        public messagesComplexTypeShape2[] detail
        {
            get
            {
                return this.detailField;
            }
            set
            {
                this.detailField = value;
            }
        }
    }

}
namespace IxriDor.PeopleSoftApplication
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ACAD_PLANTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ACAD_PLANTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_PLANComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_PLANComplexTypeShape3
    {

        private ACAD_PLANTypeShape3 aCAD_PLANField;

        /// <remarks/>
        public ACAD_PLANTypeShape3 ACAD_PLAN
        {
            get
            {
                return this.aCAD_PLANField;
            }
            set
            {
                this.aCAD_PLANField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "CAMPUSTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class CAMPUSTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ACAD_PROGTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ACAD_PROGTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADMIT_TERMTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADMIT_TERMTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_PROGComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_PROGComplexTypeShape3
    {

        private ADMIT_TERMTypeShape3 aDMIT_TERMField;

        private ACAD_PROGTypeShape3 aCAD_PROGField;

        private CAMPUSTypeShape3 cAMPUSField;

        private ADM_APPL_PLANComplexTypeShape3[] aDM_APPL_PLANField;

        /// <remarks/>
        public ADMIT_TERMTypeShape3 ADMIT_TERM
        {
            get
            {
                return this.aDMIT_TERMField;
            }
            set
            {
                this.aDMIT_TERMField = value;
            }
        }

        /// <remarks/>
        public ACAD_PROGTypeShape3 ACAD_PROG
        {
            get
            {
                return this.aCAD_PROGField;
            }
            set
            {
                this.aCAD_PROGField = value;
            }
        }

        /// <remarks/>
        public CAMPUSTypeShape3 CAMPUS
        {
            get
            {
                return this.cAMPUSField;
            }
            set
            {
                this.cAMPUSField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ADM_APPL_PLAN")]
        public ADM_APPL_PLANComplexTypeShape3[] ADM_APPL_PLAN
        {
            get
            {
                return this.aDM_APPL_PLANField;
            }
            set
            {
                this.aDM_APPL_PLANField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "RECRUITER_IDTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class RECRUITER_IDTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_RCTERComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_RCTERComplexTypeShape3
    {

        private RECRUITER_IDTypeShape3 rECRUITER_IDField;

        /// <remarks/>
        public RECRUITER_IDTypeShape3 RECRUITER_ID
        {
            get
            {
                return this.rECRUITER_IDField;
            }
            set
            {
                this.rECRUITER_IDField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "DESCRLONGTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class DESCRLONGTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "RECRUIT_SUB_CATTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class RECRUIT_SUB_CATTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "RECRUITMENT_CATTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class RECRUITMENT_CATTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_RCR_CAComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_RCR_CAComplexTypeShape3
    {

        private RECRUITMENT_CATTypeShape3 rECRUITMENT_CATField;

        private RECRUIT_SUB_CATTypeShape3 rECRUIT_SUB_CATField;

        private DESCRLONGTypeShape3 dESCRLONGField;

        private ADM_APPL_RCTERComplexTypeShape3[] aDM_APPL_RCTERField;

        /// <remarks/>
        public RECRUITMENT_CATTypeShape3 RECRUITMENT_CAT
        {
            get
            {
                return this.rECRUITMENT_CATField;
            }
            set
            {
                this.rECRUITMENT_CATField = value;
            }
        }

        /// <remarks/>
        public RECRUIT_SUB_CATTypeShape3 RECRUIT_SUB_CAT
        {
            get
            {
                return this.rECRUIT_SUB_CATField;
            }
            set
            {
                this.rECRUIT_SUB_CATField = value;
            }
        }

        /// <remarks/>
        public DESCRLONGTypeShape3 DESCRLONG
        {
            get
            {
                return this.dESCRLONGField;
            }
            set
            {
                this.dESCRLONGField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ADM_APPL_RCTER")]
        public ADM_APPL_RCTERComplexTypeShape3[] ADM_APPL_RCTER
        {
            get
            {
                return this.aDM_APPL_RCTERField;
            }
            set
            {
                this.aDM_APPL_RCTERField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "LAST_SCH_ATTENDTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class LAST_SCH_ATTENDTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADMIT_TYPETypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADMIT_TYPETypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_CTRTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_CTRTypeShape3
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ACAD_CAREERTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ACAD_CAREERTypeShape6
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "INSTITUTIONTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class INSTITUTIONTypeShape6
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "EMPLIDTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class EMPLIDTypeShape6
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ADM_APPL_NBRTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class ADM_APPL_NBRTypeShape7
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M1023946.V1")]
    public partial class Update__CompIntfc__AES_CREATE_APPL_CITypeShape
    {

        private ADM_APPL_NBRTypeShape7 aDM_APPL_NBRField;

        private EMPLIDTypeShape6 eMPLIDField;

        private INSTITUTIONTypeShape6 iNSTITUTIONField;

        private ACAD_CAREERTypeShape6 aCAD_CAREERField;

        private ADM_APPL_CTRTypeShape3 aDM_APPL_CTRField;

        private ADMIT_TYPETypeShape3 aDMIT_TYPEField;

        private LAST_SCH_ATTENDTypeShape3 lAST_SCH_ATTENDField;

        private ADM_APPL_RCR_CAComplexTypeShape3[] aDM_APPL_RCR_CAField;

        private ADM_APPL_PROGComplexTypeShape3[] aDM_APPL_PROGField;

        /// <remarks/>
        public ADM_APPL_NBRTypeShape7 ADM_APPL_NBR
        {
            get
            {
                return this.aDM_APPL_NBRField;
            }
            set
            {
                this.aDM_APPL_NBRField = value;
            }
        }

        /// <remarks/>
        public EMPLIDTypeShape6 EMPLID
        {
            get
            {
                return this.eMPLIDField;
            }
            set
            {
                this.eMPLIDField = value;
            }
        }

        /// <remarks/>
        public INSTITUTIONTypeShape6 INSTITUTION
        {
            get
            {
                return this.iNSTITUTIONField;
            }
            set
            {
                this.iNSTITUTIONField = value;
            }
        }

        /// <remarks/>
        public ACAD_CAREERTypeShape6 ACAD_CAREER
        {
            get
            {
                return this.aCAD_CAREERField;
            }
            set
            {
                this.aCAD_CAREERField = value;
            }
        }

        /// <remarks/>
        public ADM_APPL_CTRTypeShape3 ADM_APPL_CTR
        {
            get
            {
                return this.aDM_APPL_CTRField;
            }
            set
            {
                this.aDM_APPL_CTRField = value;
            }
        }

        /// <remarks/>
        public ADMIT_TYPETypeShape3 ADMIT_TYPE
        {
            get
            {
                return this.aDMIT_TYPEField;
            }
            set
            {
                this.aDMIT_TYPEField = value;
            }
        }

        /// <remarks/>
        public LAST_SCH_ATTENDTypeShape3 LAST_SCH_ATTEND
        {
            get
            {
                return this.lAST_SCH_ATTENDField;
            }
            set
            {
                this.lAST_SCH_ATTENDField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ADM_APPL_RCR_CA")]
        public ADM_APPL_RCR_CAComplexTypeShape3[] ADM_APPL_RCR_CA
        {
            get
            {
                return this.aDM_APPL_RCR_CAField;
            }
            set
            {
                this.aDM_APPL_RCR_CAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ADM_APPL_PROG")]
        public ADM_APPL_PROGComplexTypeShape3[] ADM_APPL_PROG
        {
            get
            {
                return this.aDM_APPL_PROGField;
            }
            set
            {
                this.aDM_APPL_PROGField = value;
            }
        }
    }

}
namespace IxriDor.PeopleSoftApplication
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "explaintextTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class explaintextTypeShape1
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagetextTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class messagetextTypeShape1
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagenumberTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class messagenumberTypeShape1
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagesetnumberTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class messagesetnumberTypeShape1
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "typeTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class typeTypeShape1
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "messagesComplexTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class messagesComplexTypeShape1
    {

        private typeTypeShape1 typeField;

        private messagesetnumberTypeShape1 messagesetnumberField;

        private messagenumberTypeShape1 messagenumberField;

        private messagetextTypeShape1 messagetextField;

        private explaintextTypeShape1 explaintextField;

        /// <remarks/>
        public typeTypeShape1 type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public messagesetnumberTypeShape1 messagesetnumber
        {
            get
            {
                return this.messagesetnumberField;
            }
            set
            {
                this.messagesetnumberField = value;
            }
        }

        /// <remarks/>
        public messagenumberTypeShape1 messagenumber
        {
            get
            {
                return this.messagenumberField;
            }
            set
            {
                this.messagenumberField = value;
            }
        }

        /// <remarks/>
        public messagetextTypeShape1 messagetext
        {
            get
            {
                return this.messagetextField;
            }
            set
            {
                this.messagetextField = value;
            }
        }

        /// <remarks/>
        public explaintextTypeShape1 explaintext
        {
            get
            {
                return this.explaintextField;
            }
            set
            {
                this.explaintextField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "notificationTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class notificationTypeShape1
    {

        private int valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public int Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M954547.V1")]
    public partial class Updatedata__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape
    {

        private notificationTypeShape1 notificationField;

        private messagesComplexTypeShape1[] detailField;

        /// <remarks/>
        public notificationTypeShape1 notification
        {
            get
            {
                return this.notificationField;
            }
            set
            {
                this.notificationField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("messages", IsNullable = false)]
        public messagesComplexTypeShape1[] detail
        {
            get
            {
                return this.detailField;
            }
            set
            {
                this.detailField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(TypeName = "ACAD_PLANTypeShape", Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M729626.V1")]
    public partial class ACAD_PLANTypeShape2
    {

        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
