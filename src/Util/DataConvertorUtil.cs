/*
 * Returns defaultValue when value is null, blank or equals matchWith (case-sensitive); otherwise
 * returns value unchanged.
 */
using System.Web;

namespace IxriDor.Util
{
    public static class DataConvertorUtil
    {
        public static string SetDefaultIfNullOrWhitespaceOrEqualTo(string value, string matchWith, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(value) || value == matchWith
                    ? defaultValue
                    : value;
        }
    }
}
