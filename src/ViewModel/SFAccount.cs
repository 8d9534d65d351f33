/*
 * Defines three plain data classes for campaigns: a full record with every field as text, a reply
 * pairing two identifiers with a message, and a smaller update shape that names its fields
 * differently and types its active flag as a bool. None carries logic, so the shapes agree only as
 * far as the code that fills and reads them keeps them in step.
 */
namespace IxriDor.ViewModel
{
    public class SFCampaign
    {
        public string SourceName { get; set; }

        public string SourceTypeID { get; set; }

        public string BranchCode { get; set; }

        public string IsActive { get; set; }

        public string CreatedBy { get; set; }
        public string Salesforceid { get; set; }

        public string CreatedDate { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        public string Budget { get; set; }

        public string ActualBudget { get; set; }

        public string ParentId { get; set; }

        public string Startdate { get; set; }

        public string Enddate { get; set; }

        public string Discription { get; set; }

        public string Updateflag { get; set; }

        public string BranchManagerPlan { get; set; }

    }


    public class SFCampaignResponse
    {
        public string Salesforceid { get; set; }
        public string Sourceid { get; set; }

        public string Message { get; set; }

    }

    public class SFCampaignUpdate
    {
        /// <summary>
        /// A bool here, unlike the text flag on the full record, so an unset value reads as false
        /// rather than null.
        /// </summary>
        public bool IsActive { get; set; }

        public string Name { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        public string ParentId { get; set; }

        public string AESL_Branch_Actual_Budget__c { get; set; }

        public string ActualCost { get; set; }

        public string Description { get; set; }
    }
}
