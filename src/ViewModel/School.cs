/*
 * Holds one school's organisation record as settable properties with no logic or validation:
 * names, short description, location, pin code, tax identifier, SFSchoolId, audit fields and a
 * free-text Message.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace IxriDor.ViewModel
{
    public class School
    {
        public string EXT_ORG_ID { get; set; }
        public string SSchoolName { get; set; }
        public string FSchoolName { get; set; }
        public string DescrShort { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Address { get; set; }
        public string PinCode { get; set; }
        public string TaxPayer_ID_No { get; set; }
        public string SFSchoolId { get; set; }
        public string UpdatedBy { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// These DateTime properties are non-nullable, so if never assigned they hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime UpdatedDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Message { get; set; }


    }

}
