/*
 * Holds a country's code, name and SaleForceId as three settable strings.
 */
namespace IxriDor.ViewModel
{
    public class Erp_Country
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string SaleForceId { get; set; }
    }
}
