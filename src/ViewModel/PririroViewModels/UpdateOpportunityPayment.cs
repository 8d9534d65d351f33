/*
 * Carries one payment record as string values plus a nested attributes value, each kept in a
 * private field behind a property that just reads or writes it. Amounts, dates, instalment numbers
 * and statuses are all plain text with no parsing or range check, and every member is null until
 * set. The property names, including their double-underscore suffixes, are the exact names other
 * code must use to reach each value.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateOpportunityPayment
    {
        private string _AccountId;
        /// <summary>
        /// _attributes is the only member not typed as string, and nothing in this class creates
        /// one, so it stays null until a caller assigns it.
        /// </summary>
        private attributesObject _attributes;
        private string _AESL_Payment_Mode__c;
        private string _AESL_Instalment_Tenure__c;
        private string _AESL_Transaction_ID__c;
        private string _AESL_Payment_Date__c;
        private string _AESL_Payment_Type__c;
        /// <summary>
        /// The instalment number is text, so comparing two values as strings puts "10" before "2".
        /// </summary>
        private string _AESL_Installment_Number__c;
        /// <summary>
        /// The amount is kept as text, so "1500" and "1500.00" are different values to any equality
        /// check on this property.
        /// </summary>
        private string _AESL_Transaction_Amount__c;
        private string _AESL_Payment_Vendor__c;
        private string _AESL_Transaction_Status__c;
        private string _AESL_Payment_URL__c;
        private string _AESL_Voucher_Id__c;



        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }
        /// <summary>
        /// The property type is written with its full namespace, which is this class's own
        /// namespace, so it names the same type as the field above.
        /// </summary>
        public IxriDor.ViewModel.PririroViewModels.attributesObject attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }
        public string AESL_Payment_Mode__c
        {
            get { return _AESL_Payment_Mode__c; }
            set { _AESL_Payment_Mode__c = value; }
        }
        public string AESL_Instalment_Tenure__c
        {
            get { return _AESL_Instalment_Tenure__c; }
            set { _AESL_Instalment_Tenure__c = value; }
        }
        public string AESL_Transaction_ID__c
        {
            get { return _AESL_Transaction_ID__c; }
            set { _AESL_Transaction_ID__c = value; }
        }
        public string AESL_Payment_Date__c
        {
            get { return _AESL_Payment_Date__c; }
            set { _AESL_Payment_Date__c = value; }
        }
        public string AESL_Payment_Type__c
        {
            get { return _AESL_Payment_Type__c; }
            set { _AESL_Payment_Type__c = value; }
        }
        public string AESL_Installment_Number__c
        {
            get { return _AESL_Installment_Number__c; }
            set { _AESL_Installment_Number__c = value; }
        }
        public string AESL_Transaction_Amount__c
        {
            get { return _AESL_Transaction_Amount__c; }
            set { _AESL_Transaction_Amount__c = value; }
        }
        public string AESL_Payment_Vendor__c
        {
            get { return _AESL_Payment_Vendor__c; }
            set { _AESL_Payment_Vendor__c = value; }
        }
        public string AESL_Transaction_Status__c
        {
            get { return _AESL_Transaction_Status__c; }
            set { _AESL_Transaction_Status__c = value; }
        }
        public string AESL_Payment_URL__c
        {
            get { return _AESL_Payment_URL__c; }
            set { _AESL_Payment_URL__c = value; }
        }
        public string AESL_Voucher_Id__c
        {
            get { return _AESL_Voucher_Id__c; }
            set { _AESL_Voucher_Id__c = value; }
        }
    }
}
