/*
 * Holds one scholarship record as get/set properties, each backed by a private field with no
 * validation or conversion. Every value except Attributes is a string, so dates, status and
 * percentage go in and come out as the exact text assigned. Callers fill the object by setting
 * properties and read them back later. Nothing in the class ties one property to another.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class ScholarshipObject
    {
        /// <summary>
        /// No constructor sets these fields, so they all start as null. Readers must expect null
        /// from any property that was never set.
        /// </summary>
        private List<ScholarshipRerence> _attributes; string _name; string _AESLYear; string _academicCareer; string _effectiveDate; string _effectiveStatus; string _percentage;  string _category; string _categoryCD; string _categoryCD2; string _schlarshipID; string _lineItem;
        /// <summary>
        /// The setter stores the given list reference itself, not a copy. Later changes to that
        /// list show through this property, and assigning null leaves it null.
        /// </summary>
        public List<ScholarshipRerence> Attributes
        {
            get
            {
                return _attributes;
            }
            set
            {
                _attributes = value;
            }
        }
        public string Name__c
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string AESL_Year__c
        {
            get
            {
                return _AESLYear;
            }
            set
            {
                _AESLYear = value;
            }
        }
        public string AESL_Academic_Career__c
        {
            get
            {
                return _academicCareer;
            }
            set
            {
                _academicCareer = value;
            }
        }
        public string AESL_Effective_Date__c
        {
            get
            {
                return _effectiveDate;
            }
            set
            {
                _effectiveDate = value;
            }
        }
        public string AESL_Effective_Status__c
        {
            get
            {
                return _effectiveStatus;
            }
            set
            {
                _effectiveStatus = value;
            }
        }
        /// <summary>
        /// Stored as text, not a number. Nothing here checks a range or parses the value, so any
        /// string, including an empty one, is accepted.
        /// </summary>
        public string AESL_Percentage__c
        {
            get
            {
                return _percentage;
            }
            set
            {
                _percentage = value;
            }
        }
        public string AESL_CATEGORY__c
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }
        /// <summary>
        /// AESL_CATEGORY__c, AESL_CATEGORY_CD__c and AESL_Category_CD2__c are backed by three
        /// separate fields. Setting one leaves the others unchanged.
        /// </summary>
        public string AESL_CATEGORY_CD__c
        {
            get
            {
                return _categoryCD;
            }
            set
            {
                _categoryCD = value;
            }
        }
        public string AESL_Category_CD2__c
        {
            get
            {
                return _categoryCD2;
            }
            set
            {
                _categoryCD2 = value;
            }
        }
        /// <summary>
        /// Backed by _schlarshipID even though the property and field names differ. Renaming either
        /// one must keep this pairing.
        /// </summary>
        public string AESL_Scholarships__c
        {
            get
            {
                return _schlarshipID;
            }
            set
            {
                _schlarshipID = value;
            }
        }
        public string AESL_Quote_Line_Item__c
        {
            get
            {
                return _lineItem;
            }
            set
            {
                _lineItem = value;
            }
        }
    }
}
