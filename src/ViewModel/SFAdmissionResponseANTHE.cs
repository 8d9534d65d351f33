/*
 * Holds an identifier, a success flag, a message, an account id and a list of product details as
 * properties over private fields.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class SFAdmissionResponseANTHE
    {
        string _us_id;
        public string us_id { get { return _us_id; } set { _us_id = value; } }

        /// <summary>
        /// A bool field defaults to false, so the flag reads as false until it is explicitly set.
        /// </summary>
        bool _success;
        public bool success { get { return _success; } set { _success = value; } }

        string _message;
        public string message { get { return _message; } set { _message = value; } }

        string _account_id;
        public string account_id { get { return _account_id; } set { _account_id = value; } }

        /// <summary>
        /// The list is null until assigned, so check it before iterating.
        /// </summary>
        List<SFAdmissionResponseProductDetailANTHE> _product_details;
        public List<SFAdmissionResponseProductDetailANTHE> product_details { get { return _product_details; } set { _product_details = value; } }

    }
}
