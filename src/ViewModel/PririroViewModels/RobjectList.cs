/*
 * Holds the outcome of one operation as plain get/set properties: a success flag, a message, a
 * user id, and Salesforce ids for lead, account, opportunity, quote and quote line item. The
 * public names are lowercase snake_case, unlike the private fields behind them.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class RobjectList
    {
        string usId;

        public string us_id
        {
            get { return usId; }
            set { usId = value; }
        }
        bool isSuccess;

        /// <summary>
        /// This defaults to false, so a result whose flag was never set reads as a failure.
        /// </summary>
        public bool success
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }


        string quoteLineItemId;

        /// <summary>
        /// Every id here is a string that stays null until it is set.
        /// </summary>
        public string sfdc_quotelineitem_id
        {
            get { return quoteLineItemId; }
            set { quoteLineItemId = value; }
        }


        string quoteId;

        public string sfdc_quote_id
        {
            get { return quoteId; }
            set { quoteId = value; }
        }

        string opportunityId;

        public string sfdc_opportunity_id
        {
            get { return opportunityId; }
            set { opportunityId = value; }
        }

        string leadId;

        public string sfdc_lead_id
        {
            get { return leadId; }
            set { leadId = value; }
        }

        string accountId;

        public string sfdc_account_id
        {
            get { return accountId; }
            set { accountId = value; }
        }

        string resultMessage;

        public string message
        {
            get { return resultMessage; }
            set { resultMessage = value; }
        }

    }


}
