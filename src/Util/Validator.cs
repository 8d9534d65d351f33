/*
 * String checks on a stateless instance.
 */
using System;

namespace IxriDor.Util
{
    public class Validator
    {
        public bool isEmptyString(String data)
        {
            // Null, empty and whitespace-only strings all count as empty, so "  " gives true.
            return String.IsNullOrWhiteSpace(data);
        }

        public bool isLengthShouldBe(String data, int length)
        {
            return true;
        }

    }

}
