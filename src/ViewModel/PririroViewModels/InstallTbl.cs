/*
 * Holds one row of text fields. Amounts and tax stay strings, so any arithmetic needs parsing
 * first.
 */
using System.Web;
using System.Xml.Serialization;


namespace IxriDor.ViewModel.PririroViewModels
{
	public class InstallTbl
    {
        public string ITEM_TYPE { get; set; }
        public string DESCR { get; set; }
        public string AMOUNT { get; set; }
        public string AMOUNT_TOTAL { get; set; }
        public string TAX { get; set; }
	}
}
