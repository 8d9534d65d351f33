/*
 * Holds a lead's identity, contact and payment transaction details as plain string auto-properties
 * with no logic or validation, so dates, amounts and mobile numbers carry no enforced format.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class leadwithPayment
    {
        public string id { get; set; }
        public string AESL_SDID__c { get; set; }
        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Payment_URL__c { get; set; }
        public string AESL_Instalment_Tenure__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        public string AESL_Payment_Date__c { get; set; }
        public string AESL_Payment_Type__c { get; set; }
        public string AESL_Transaction_Amount__c { get; set; }
        public string AESL_Payment_Vendor__c { get; set; }
        public string AESL_Transaction_Status__c { get; set; }
        public string AESL_Roll_No__c { get; set; }
        public string AESL_User_Id__c { get; set; }

        public string AESL_Voucher_Id__c { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Date of birth is kept as text, so any date or age check must be done by the code that
        /// reads it.
        /// </summary>
        public string AESL_Date_Of_Birth__c { get; set; }
        public string AESL_Primary_Mobile_Number__c { get; set; }
        public string AESL_Father_s_Name__c { get; set; }




    }
}
