/*
 * Adds one string property, SFDC_ER_Id, to everything inherited from AdmissionRequestANTHE.
 */
namespace IxriDor.ViewModel
{
    public class AdmissionRequestANTHECallBack : AdmissionRequestANTHE
    {
        public string SFDC_ER_Id { get; set; }
    }
}
