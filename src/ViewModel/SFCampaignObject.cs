/*
 * Pairs an access token with a list of SFCampaign records, holding data only.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class SFCampaignObject
    {
        public string AccessToken { get; set; }
        public List<SFCampaign> records { get; set; }
    }
}
