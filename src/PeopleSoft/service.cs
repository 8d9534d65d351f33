#pragma warning disable 1591

#pragma warning restore 1591

namespace IxriDor.PeopleSoft {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")]
    public class AES_RCC_ENRL_VWComplexTypeShape : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EMPLIDTypeShape eMPLIDField;
        
        private CENTER_TYPETypeShape cENTER_TYPEField;
        
        private CLASS_NBRTypeShape cLASS_NBRField;
        
        private NAME_DISPLAYTypeShape nAME_DISPLAYField;
        
        private BUSINESS_UNITTypeShape bUSINESS_UNITField;
        
        private DESCRTypeShape dESCRField;
        
        private AES_BRANCHTypeShape aES_BRANCHField;
        
        private AES_FRANCHISEETypeShape aES_FRANCHISEEField;
        
        private PHONETypeShape pHONEField;
        
        private EMAIL_ADDRTypeShape eMAIL_ADDRField;
        
        private BIRTHDATETypeShape bIRTHDATEField;
        
        private CRSE_IDTypeShape cRSE_IDField;
        
        private DESCR1TypeShape dESCR1Field;
        
        private CRSE_ATTRTypeShape cRSE_ATTRField;
        
        private STRMTypeShape sTRMField;
        
        private STDNT_ENRL_STATUSTypeShape sTDNT_ENRL_STATUSField;
        
        private ENRL_ADD_DTTypeShape eNRL_ADD_DTField;
        
        private ACAD_GROUPTypeShape aCAD_GROUPField;
        
        private ACAD_CAREERTypeShape aCAD_CAREERField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EMPLIDTypeShape EMPLID {
            get {
                return this.eMPLIDField;
            }
            set {
                this.eMPLIDField = value;
                this.RaisePropertyChanged("EMPLID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CENTER_TYPETypeShape CENTER_TYPE {
            get {
                return this.cENTER_TYPEField;
            }
            set {
                this.cENTER_TYPEField = value;
                this.RaisePropertyChanged("CENTER_TYPE");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CLASS_NBRTypeShape CLASS_NBR {
            get {
                return this.cLASS_NBRField;
            }
            set {
                this.cLASS_NBRField = value;
                this.RaisePropertyChanged("CLASS_NBR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public NAME_DISPLAYTypeShape NAME_DISPLAY {
            get {
                return this.nAME_DISPLAYField;
            }
            set {
                this.nAME_DISPLAYField = value;
                this.RaisePropertyChanged("NAME_DISPLAY");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BUSINESS_UNITTypeShape BUSINESS_UNIT {
            get {
                return this.bUSINESS_UNITField;
            }
            set {
                this.bUSINESS_UNITField = value;
                this.RaisePropertyChanged("BUSINESS_UNIT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public DESCRTypeShape DESCR {
            get {
                return this.dESCRField;
            }
            set {
                this.dESCRField = value;
                this.RaisePropertyChanged("DESCR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AES_BRANCHTypeShape AES_BRANCH {
            get {
                return this.aES_BRANCHField;
            }
            set {
                this.aES_BRANCHField = value;
                this.RaisePropertyChanged("AES_BRANCH");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public AES_FRANCHISEETypeShape AES_FRANCHISEE {
            get {
                return this.aES_FRANCHISEEField;
            }
            set {
                this.aES_FRANCHISEEField = value;
                this.RaisePropertyChanged("AES_FRANCHISEE");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public PHONETypeShape PHONE {
            get {
                return this.pHONEField;
            }
            set {
                this.pHONEField = value;
                this.RaisePropertyChanged("PHONE");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public EMAIL_ADDRTypeShape EMAIL_ADDR {
            get {
                return this.eMAIL_ADDRField;
            }
            set {
                this.eMAIL_ADDRField = value;
                this.RaisePropertyChanged("EMAIL_ADDR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public BIRTHDATETypeShape BIRTHDATE {
            get {
                return this.bIRTHDATEField;
            }
            set {
                this.bIRTHDATEField = value;
                this.RaisePropertyChanged("BIRTHDATE");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public CRSE_IDTypeShape CRSE_ID {
            get {
                return this.cRSE_IDField;
            }
            set {
                this.cRSE_IDField = value;
                this.RaisePropertyChanged("CRSE_ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public DESCR1TypeShape DESCR1 {
            get {
                return this.dESCR1Field;
            }
            set {
                this.dESCR1Field = value;
                this.RaisePropertyChanged("DESCR1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public CRSE_ATTRTypeShape CRSE_ATTR {
            get {
                return this.cRSE_ATTRField;
            }
            set {
                this.cRSE_ATTRField = value;
                this.RaisePropertyChanged("CRSE_ATTR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public STRMTypeShape STRM {
            get {
                return this.sTRMField;
            }
            set {
                this.sTRMField = value;
                this.RaisePropertyChanged("STRM");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public STDNT_ENRL_STATUSTypeShape STDNT_ENRL_STATUS {
            get {
                return this.sTDNT_ENRL_STATUSField;
            }
            set {
                this.sTDNT_ENRL_STATUSField = value;
                this.RaisePropertyChanged("STDNT_ENRL_STATUS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public ENRL_ADD_DTTypeShape ENRL_ADD_DT {
            get {
                return this.eNRL_ADD_DTField;
            }
            set {
                this.eNRL_ADD_DTField = value;
                this.RaisePropertyChanged("ENRL_ADD_DT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public ACAD_GROUPTypeShape ACAD_GROUP {
            get {
                return this.aCAD_GROUPField;
            }
            set {
                this.aCAD_GROUPField = value;
                this.RaisePropertyChanged("ACAD_GROUP");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public ACAD_CAREERTypeShape ACAD_CAREER {
            get {
                return this.aCAD_CAREERField;
            }
            set {
                this.aCAD_CAREERField = value;
                this.RaisePropertyChanged("ACAD_CAREER");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="RECEIPT_DTTypeShape", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")]
    public class RECEIPT_DTTypeShape1 : object, System.ComponentModel.INotifyPropertyChanged {

        private System.DateTime valueField;

        [System.Xml.Serialization.XmlTextAttribute(DataType="date")]
        public System.DateTime Value {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1")]
    public class Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape : object, System.ComponentModel.INotifyPropertyChanged {
        
        private RECEIPT_DTTypeShape1 rECEIPT_DTField;
        
        private AES_RCC_ENRL_VWComplexTypeShape[] aES_RCC_ENRL_VWField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RECEIPT_DTTypeShape1 RECEIPT_DT {
            get {
                return this.rECEIPT_DTField;
            }
            set {
                this.rECEIPT_DTField = value;
                this.RaisePropertyChanged("RECEIPT_DT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AES_RCC_ENRL_VW", Order=1)]
        public AES_RCC_ENRL_VWComplexTypeShape[] AES_RCC_ENRL_VW {
            get {
                return this.aES_RCC_ENRL_VWField;
            }
            set {
                this.aES_RCC_ENRL_VWField = value;
                this.RaisePropertyChanged("AES_RCC_ENRL_VW");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M306762.V1")]
    public class RECEIPT_DTTypeShape : object, System.ComponentModel.INotifyPropertyChanged {

        private System.DateTime valueField;

        [System.Xml.Serialization.XmlTextAttribute(DataType="date")]
        public System.DateTime Value {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M306762.V1")]
    public class Get__CompIntfc__CI_AES_ENRL_RCCTypeShape : object, System.ComponentModel.INotifyPropertyChanged {
        
        private RECEIPT_DTTypeShape rECEIPT_DTField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RECEIPT_DTTypeShape RECEIPT_DT {
            get {
                return this.rECEIPT_DTField;
            }
            set {
                this.rECEIPT_DTField = value;
                this.RaisePropertyChanged("RECEIPT_DT");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class M306762V1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M306762.V1", Order=0)]
        public Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC;
 
        public M306762V1() {
        }
        
        public M306762V1(Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC) {
            this.Get__CompIntfc__CI_AES_ENRL_RCC = Get__CompIntfc__CI_AES_ENRL_RCC;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class M467625V1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M467625.V1", Order=0)]
        public Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape Get__CompIntfc__CI_AES_ENRL_RCCResponse;
 
        public M467625V1() {
        }
        
        public M467625V1(Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape Get__CompIntfc__CI_AES_ENRL_RCCResponse) {
            this.Get__CompIntfc__CI_AES_ENRL_RCCResponse = Get__CompIntfc__CI_AES_ENRL_RCCResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CI_CI_AES_ENRL_RCC_PortTypeClient : System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>, CI_CI_AES_ENRL_RCC_PortType {
        
        private System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.BeginOperationDelegate onBeginCI_CI_AES_ENRL_RCC_GDelegate;
        
        private System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.EndOperationDelegate onEndCI_CI_AES_ENRL_RCC_GDelegate;
        
        private System.Threading.SendOrPostCallback onCI_CI_AES_ENRL_RCC_GCompletedDelegate;
        
        public CI_CI_AES_ENRL_RCC_PortTypeClient() {
        }
        
        public CI_CI_AES_ENRL_RCC_PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CI_CI_AES_ENRL_RCC_PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CI_CI_AES_ENRL_RCC_PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CI_CI_AES_ENRL_RCC_PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<CI_CI_AES_ENRL_RCC_GCompletedEventArgs> CI_CI_AES_ENRL_RCC_GCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        M467625V1 CI_CI_AES_ENRL_RCC_PortType.CI_CI_AES_ENRL_RCC_G(M306762V1 request) {
            return base.Channel.CI_CI_AES_ENRL_RCC_G(request);
        }
        
        public Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape CI_CI_AES_ENRL_RCC_G(Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC) {
            IxriDor.PeopleSoft.M306762V1 inValue = new IxriDor.PeopleSoft.M306762V1();
            inValue.Get__CompIntfc__CI_AES_ENRL_RCC = Get__CompIntfc__CI_AES_ENRL_RCC;
            IxriDor.PeopleSoft.M467625V1 retVal = ((IxriDor.PeopleSoft.CI_CI_AES_ENRL_RCC_PortType)(this)).CI_CI_AES_ENRL_RCC_G(inValue);
            return retVal.Get__CompIntfc__CI_AES_ENRL_RCCResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CI_CI_AES_ENRL_RCC_PortType.BeginCI_CI_AES_ENRL_RCC_G(IxriDor.PeopleSoft.M306762V1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCI_CI_AES_ENRL_RCC_G(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCI_CI_AES_ENRL_RCC_G(Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC, System.AsyncCallback callback, object asyncState) {
            IxriDor.PeopleSoft.M306762V1 inValue = new IxriDor.PeopleSoft.M306762V1();
            inValue.Get__CompIntfc__CI_AES_ENRL_RCC = Get__CompIntfc__CI_AES_ENRL_RCC;
            return ((IxriDor.PeopleSoft.CI_CI_AES_ENRL_RCC_PortType)(this)).BeginCI_CI_AES_ENRL_RCC_G(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        M467625V1 CI_CI_AES_ENRL_RCC_PortType.EndCI_CI_AES_ENRL_RCC_G(System.IAsyncResult result) {
            return base.Channel.EndCI_CI_AES_ENRL_RCC_G(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape EndCI_CI_AES_ENRL_RCC_G(System.IAsyncResult result) {
            IxriDor.PeopleSoft.M467625V1 retVal = ((IxriDor.PeopleSoft.CI_CI_AES_ENRL_RCC_PortType)(this)).EndCI_CI_AES_ENRL_RCC_G(result);
            return retVal.Get__CompIntfc__CI_AES_ENRL_RCCResponse;
        }
        
        private System.IAsyncResult OnBeginCI_CI_AES_ENRL_RCC_G(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC = ((Get__CompIntfc__CI_AES_ENRL_RCCTypeShape)(inValues[0]));
            return this.BeginCI_CI_AES_ENRL_RCC_G(Get__CompIntfc__CI_AES_ENRL_RCC, callback, asyncState);
        }
        
        private object[] OnEndCI_CI_AES_ENRL_RCC_G(System.IAsyncResult result) {
            Get__CompIntfc__CI_AES_ENRL_RCCResponseTypeShape retVal = this.EndCI_CI_AES_ENRL_RCC_G(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCI_CI_AES_ENRL_RCC_GCompleted(object state) {
            if ((this.CI_CI_AES_ENRL_RCC_GCompleted != null)) {
                System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CI_CI_AES_ENRL_RCC_GCompleted(this, new CI_CI_AES_ENRL_RCC_GCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CI_CI_AES_ENRL_RCC_GAsync(Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC) {
            this.CI_CI_AES_ENRL_RCC_GAsync(Get__CompIntfc__CI_AES_ENRL_RCC, null);
        }
        
        public void CI_CI_AES_ENRL_RCC_GAsync(Get__CompIntfc__CI_AES_ENRL_RCCTypeShape Get__CompIntfc__CI_AES_ENRL_RCC, object userState) {
            if ((this.onBeginCI_CI_AES_ENRL_RCC_GDelegate == null)) {
                this.onBeginCI_CI_AES_ENRL_RCC_GDelegate = new System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.BeginOperationDelegate(this.OnBeginCI_CI_AES_ENRL_RCC_G);
            }
            if ((this.onEndCI_CI_AES_ENRL_RCC_GDelegate == null)) {
                this.onEndCI_CI_AES_ENRL_RCC_GDelegate = new System.ServiceModel.ClientBase<CI_CI_AES_ENRL_RCC_PortType>.EndOperationDelegate(this.OnEndCI_CI_AES_ENRL_RCC_G);
            }
            if ((this.onCI_CI_AES_ENRL_RCC_GCompletedDelegate == null)) {
                this.onCI_CI_AES_ENRL_RCC_GCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCI_CI_AES_ENRL_RCC_GCompleted);
            }
            base.InvokeAsync(this.onBeginCI_CI_AES_ENRL_RCC_GDelegate, new object[] {
                        Get__CompIntfc__CI_AES_ENRL_RCC}, this.onEndCI_CI_AES_ENRL_RCC_GDelegate, this.onCI_CI_AES_ENRL_RCC_GCompletedDelegate, userState);
        }
    }
}

#pragma warning restore 1591
