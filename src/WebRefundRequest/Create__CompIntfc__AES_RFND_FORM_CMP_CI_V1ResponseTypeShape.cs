#pragma warning disable 1591

namespace IxriDor.WebRefundRequest {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.oracle.com/Enterprise/Tools/schemas/M983754.V1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Serializable()]
    public class Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape {
        
        private notificationTypeShape notificationField;
        
        private detailComplexTypeShape detailField;
        
        /// <remarks/>
        public notificationTypeShape notification {
            get {
                return this.notificationField;
            }
            set {
                this.notificationField = value;
            }
        }
        
        /// <remarks/>
        public detailComplexTypeShape detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
    }
}

#pragma warning restore 1591
