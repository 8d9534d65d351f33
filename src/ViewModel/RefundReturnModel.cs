/*
 * Holds one refund-and-return record as a flat set of string values, where each public property
 * reads and writes its own private backing field with no checks, conversion or side effects.
 * Nothing is computed from other members, so no call order matters and properties may be set in
 * any sequence. Amounts, dates and day counts are all kept as text, so parsing, formatting and
 * arithmetic fall to whoever fills or reads an instance.
 */
namespace IxriDor.ViewModel
{
    /// <summary>
    /// A plain mutable container with only the implicit parameterless constructor, so an instance
    /// starts empty and is filled property by property. It overrides neither Equals nor ToString,
    /// so two instances holding the same values still compare as different references.
    /// </summary>
    public   class RefundReturnModel
    {

        /// <summary>
        /// None of these fields has an initializer, so every property returns null until its setter
        /// runs. Readers must handle null as well as empty strings.
        /// </summary>
        private string emplid;
        private string destination;
        private string nameDisplay;
        private string fatherName;
        private string phone;
        private string phone1;
        private string emailAddr;
        private string descr1;
        /// <summary>
        /// Dates are stored as the given text, so nothing here checks that either is a valid date
        /// or that the start date comes before the end date.
        /// </summary>
        private string startDate;
        private string endDate;
        /// <summary>
        /// Kept as a string like every other amount here, so a value such as "150.00" is held as
        /// written and two amounts cannot be added without parsing them first.
        /// </summary>
        private string refundAmt;
        private string amt;
        private string receiptDt;
        private string amt1;
        private string date1;
        private string amt2;
        private string date3;
        private string amt3;
        private string dated;
        private string amt4;
        private string adjustDate;
        private string amt5;
        private string adjustDate1;
        private string amt6;
        private string adjustDate2;
        private string amtTot1;
        private string actionDate;
        private string amtTot2;
        private string daysBefore;
        private string daysAfter;
        private string oprDefnDesc;
        private string oprId;
        private string refundReason;
        private string businessUnit;
        private string cashierOffice;
        private string campus;
        private string strm;
        private string crseId;
        private string crseOfferNbr;
        /// <summary>
        /// These last two fields back AES_WEB_RFND_RQNUM and AES_WB_RFND_STATUS, whose public names
        /// differ from the field names.
        /// </summary>
        private string webRefundRequestNumber;
        private string webRefundStatus;

        /// <summary>
        /// Each property below is a pass-through: the getter returns the field and the setter
        /// overwrites it with whatever arrives, including null, so the last assignment always wins.
        /// </summary>
        public string EMPLID
        {
            get
            {
                return emplid;
            }

            set
            {
                emplid = value;
            }
        }

        public string DESTINATION
        {
            get
            {
                return destination;
            }

            set
            {
                destination = value;
            }
        }

        public string NAME_DISPLAY
        {
            get
            {
                return nameDisplay;
            }

            set
            {
                nameDisplay = value;
            }
        }

        /// <summary>
        /// The public name carries a prefix that the backing field lacks. Renaming the property
        /// changes what callers and any name-based binding see, while renaming the field is
        /// invisible outside the class.
        /// </summary>
        public string AES_FATHER_NAME
        {
            get
            {
                return fatherName;
            }

            set
            {
                fatherName = value;
            }
        }

        /// <summary>
        /// PHONE and PHONE1 are two independent slots with no format check, and setting one leaves
        /// the other untouched.
        /// </summary>
        public string PHONE
        {
            get
            {
                return phone;
            }

            set
            {
                phone = value;
            }
        }

        public string PHONE1
        {
            get
            {
                return phone1;
            }

            set
            {
                phone1 = value;
            }
        }

        public string EMAIL_ADDR
        {
            get
            {
                return emailAddr;
            }

            set
            {
                emailAddr = value;
            }
        }

        public string DESCR1
        {
            get
            {
                return descr1;
            }

            set
            {
                descr1 = value;
            }
        }

        public string START_DATE
        {
            get
            {
                return startDate;
            }

            set
            {
                startDate = value;
            }
        }

        public string END_DATE
        {
            get
            {
                return endDate;
            }

            set
            {
                endDate = value;
            }
        }

        /// <summary>
        /// REFUND_AMT and AMT are separate values, and no link between them is enforced here, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public string REFUND_AMT
        {
            get
            {
                return refundAmt;
            }

            set
            {
                refundAmt = value;
            }
        }

        public string AMT
        {
            get
            {
                return amt;
            }

            set
            {
                amt = value;
            }
        }

        /// <summary>
        /// From here on, amounts and dates are mostly declared as neighbours, such as AMT with
        /// RECEIPT_DT and AMT1 with DATE1. The pairing exists only in declaration order, and
        /// nothing ties a date to its amount.
        /// </summary>
        public string RECEIPT_DT
        {
            get
            {
                return receiptDt;
            }

            set
            {
                receiptDt = value;
            }
        }

        public string AMT1
        {
            get
            {
                return amt1;
            }

            set
            {
                amt1 = value;
            }
        }

        /// <summary>
        /// The suffixes are not uniform: DATE1 is followed by DATE3 and then DATED, and there is no
        /// DATE2. Callers must therefore use the exact property names rather than building them
        /// from a number.
        /// </summary>
        public string DATE1
        {
            get
            {
                return date1;
            }

            set
            {
                date1 = value;
            }
        }

        public string AMT2
        {
            get
            {
                return amt2;
            }

            set
            {
                amt2 = value;
            }
        }

        public string DATE3
        {
            get
            {
                return date3;
            }

            set
            {
                date3 = value;
            }
        }

        public string AMT3
        {
            get
            {
                return amt3;
            }

            set
            {
                amt3 = value;
            }
        }

        public string DATED
        {
            get
            {
                return dated;
            }

            set
            {
                dated = value;
            }
        }

        public string AMT4
        {
            get
            {
                return amt4;
            }

            set
            {
                amt4 = value;
            }
        }

        /// <summary>
        /// ADJUST_DATE, ADJUST_DATE1 and ADJUST_DATE2 follow AMT4, AMT5 and AMT6 in that order,
        /// again tied to them only by position.
        /// </summary>
        public string ADJUST_DATE
        {
            get
            {
                return adjustDate;
            }

            set
            {
                adjustDate = value;
            }
        }

        public string AMT5
        {
            get
            {
                return amt5;
            }

            set
            {
                amt5 = value;
            }
        }

        public string ADJUST_DATE1
        {
            get
            {
                return adjustDate1;
            }

            set
            {
                adjustDate1 = value;
            }
        }

        public string AMT6
        {
            get
            {
                return amt6;
            }

            set
            {
                amt6 = value;
            }
        }

        public string ADJUST_DATE2
        {
            get
            {
                return adjustDate2;
            }

            set
            {
                adjustDate2 = value;
            }
        }

        /// <summary>
        /// The totals are stored values, not sums. The getter returns whatever was last assigned,
        /// even if it disagrees with AMT1 through AMT6, so a total has to be set again whenever
        /// those change.
        /// </summary>
        public string AES_AMT_TOT1
        {
            get
            {
                return amtTot1;
            }

            set
            {
                amtTot1 = value;
            }
        }

        public string ACTION_DATE
        {
            get
            {
                return actionDate;
            }

            set
            {
                actionDate = value;
            }
        }

        public string AES_AMT_TOT2
        {
            get
            {
                return amtTot2;
            }

            set
            {
                amtTot2 = value;
            }
        }

        /// <summary>
        /// Day counts are text, so "07" is not normalised to "7". Comparing two of them as strings
        /// also differs from comparing the numbers; for example, "10" sorts before "9" under
        /// ordinal comparison.
        /// </summary>
        public string DAYS_BEFORE
        {
            get
            {
                return daysBefore;
            }

            set
            {
                daysBefore = value;
            }
        }

        public string DAYS_AFTER
        {
            get
            {
                return daysAfter;
            }

            set
            {
                daysAfter = value;
            }
        }

        public string OPRDEFNDESC
        {
            get
            {
                return oprDefnDesc;
            }

            set
            {
                oprDefnDesc = value;
            }
        }

        /// <summary>
        /// OPRID and OPRDEFNDESC are independent values, and setting one neither fills nor checks
        /// the other.
        /// </summary>
        public string OPRID
        {
            get
            {
                return oprId;
            }

            set
            {
                oprId = value;
            }
        }

        /// <summary>
        /// The reason is free text, with no length or content limit enforced here.
        /// </summary>
        public string AES_REFUND_REASON
        {
            get
            {
                return refundReason;
            }

            set
            {
                refundReason = value;
            }
        }

        public string BUSINESS_UNIT
        {
            get
            {
                return businessUnit;
            }

            set
            {
                businessUnit = value;
            }
        }

        public string CASHIER_OFFICE
        {
            get
            {
                return cashierOffice;
            }

            set
            {
                cashierOffice = value;
            }
        }

        public string CAMPUS
        {
            get
            {
                return campus;
            }

            set
            {
                campus = value;
            }
        }

        public string STRM
        {
            get
            {
                return strm;
            }

            set
            {
                strm = value;
            }
        }

        public string CRSE_ID
        {
            get
            {
                return crseId;
            }

            set
            {
                crseId = value;
            }
        }

        /// <summary>
        /// Numeric-looking values such as this one are kept as strings, so leading zeros survive
        /// and equality is string equality, not numeric equality.
        /// </summary>
        public string CRSE_OFFER_NBR
        {
            get
            {
                return crseOfferNbr;
            }

            set
            {
                crseOfferNbr = value;
            }
        }

        public string AES_WEB_RFND_RQNUM
        {
            get
            {
                return webRefundRequestNumber;
            }

            set
            {
                webRefundRequestNumber = value;
            }
        }

        /// <summary>
        /// The status is an unconstrained string. No set of allowed values is enforced, so any text
        /// or null can be assigned and read back unchanged.
        /// </summary>
        public string AES_WB_RFND_STATUS
        {
            get
            {
                return webRefundStatus;
            }

            set
            {
                webRefundStatus = value;
            }
        }
    }
}
