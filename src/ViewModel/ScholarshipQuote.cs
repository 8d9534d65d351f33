/*
 * Pairs a quote line item identifier with a scholarship identifier, both plain strings.
 */
using Newtonsoft.Json;
using System.Web;

namespace IxriDor.ViewModel
{
    public class ScholarshipQuote
    {
        public string QuoteLineItem_SFDC_Id { get; set; }
        public string Scholarship_SFDC_Id { get; set; }
    }
}
