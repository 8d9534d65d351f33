namespace IxriDor.PeopleSoft {
    
    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")]
    public class IBResponseComplexTypeShape : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DefaultTitleTypeShape defaultTitleField;
        
        private StatusCodeTypeShape statusCodeField;
        
        private MessageSetIDTypeShape messageSetIDField;
        
        private MessageIDTypeShape messageIDField;
        
        private DefaultMessageTypeShape defaultMessageField;
        
        private MessageParametersComplexTypeShape messageParametersField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DefaultTitleTypeShape DefaultTitle {
            get {
                return this.defaultTitleField;
            }
            set {
                this.defaultTitleField = value;
                this.RaisePropertyChanged("DefaultTitle");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StatusCodeTypeShape StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
                this.RaisePropertyChanged("StatusCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MessageSetIDTypeShape MessageSetID {
            get {
                return this.messageSetIDField;
            }
            set {
                this.messageSetIDField = value;
                this.RaisePropertyChanged("MessageSetID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MessageIDTypeShape MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DefaultMessageTypeShape DefaultMessage {
            get {
                return this.defaultMessageField;
            }
            set {
                this.defaultMessageField = value;
                this.RaisePropertyChanged("DefaultMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public MessageParametersComplexTypeShape MessageParameters {
            get {
                return this.messageParametersField;
            }
            set {
                this.messageParametersField = value;
                this.RaisePropertyChanged("MessageParameters");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")]
    public class DefaultTitleTypeShape : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    #pragma warning restore 1591
}
