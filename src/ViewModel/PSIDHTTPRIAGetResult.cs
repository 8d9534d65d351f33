using System;

namespace IxriDor.ViewModel
{
    /// <summary>Key of a PSID result already recorded for a candidate (CME user id, time asked); SalesForceBL.AdmissionFormsAndPsidStaging.</summary>
    public class PSIDHTTPRIAGetResult { public string CME_USE_ID { get; set; } public DateTime CREATED_DATE { get; set; } }
}
