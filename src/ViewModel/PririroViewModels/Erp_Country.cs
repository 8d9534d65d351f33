/*
 * Plain data holders with no logic or validation: each class keeps private fields behind get/set
 * properties that read and write them directly. The Erp classes hold code and name pairs for
 * countries, states, programs and plans. LbObject and LeadwithPaymentlist each wrap one list under
 * a property named records.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class Erp_Country
    {

        private string _countryCode;
        private string _countryName;
        private string _salesforceid;

        public string CountryCode { get => _countryCode; set => _countryCode = value; }
        public string CountryName { get => _countryName; set => _countryName = value; }
        /// <summary>
        /// Backed by _salesforceid; the property name is spelled SaleForceId, so anything matching
        /// by property name must use that spelling.
        /// </summary>
        public string SaleForceId { get => _salesforceid; set => _salesforceid = value; }
    }
    public class Erp_State
    {

        private string statecode;
        private string statename;

        public string StateCode { get => statecode; set => statecode = value; }
        public string StateName { get => statename; set => statename = value; }
    }
    public class Erp_AcadProg
    {
        private string progID;
        private string progName;

        public string ProgID { get => progID; set => progID = value; }
        public string ProgName { get => progName; set => progName = value; }
    }
    public class Erp_AcadPlan
    {
        private string planID;
        private string planName;

        public string PlanID { get => planID; set => planID = value; }
        public string PlanName { get => planName; set => planName = value; }
    }

    public class LbObject
    {
        /// <summary>
        /// No list is created here, so records stays null until a caller assigns one and readers
        /// must check before iterating.
        /// </summary>
        private List<LeadObject> recordsRef;

        public List<LeadObject> records { get => recordsRef; set => recordsRef = value; }
    }
    public class LeadwithPaymentlist
    {
        /// <summary>
        /// As in LbObject, records is null until assigned.
        /// </summary>
        private List<leadwithPayment> records2;

        public List<leadwithPayment> records { get => records2; set => records2 = value; }
    }
}
