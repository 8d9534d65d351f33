namespace IxriDor.ViewModel
{
    /// <summary>
    /// Holds a PSID value, a processing error text and a generation status, all as strings.
    /// </summary>
    public class SFPSIDCallBackResponseModel
    {
        public string AESL_PSID__c { get; set; }
        public string AESL_Data_processing_Error__c { get; set; }
        public string AESL_PSID_Generation_Status__c { get; set; }
    }
}
