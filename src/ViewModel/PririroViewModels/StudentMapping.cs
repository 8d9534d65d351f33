/*
 * Plain data holders with no behaviour: each class keeps its values in private backing fields,
 * exposed through get/set properties that only read and write them. Five classes each carry a
 * single list property named records, whose element types are declared elsewhere. StudentMapping
 * groups five string identifiers, and RemarksSF holds a remark with its author, date and two ids.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// All five identifiers are strings and start as null, so a consumer cannot assume any of them
    /// is filled in.
    /// </summary>
    public class StudentMapping
    {
        private string Fld_USID;

        public string USID
        {
            get { return Fld_USID; }
            set { Fld_USID = value; }
        }

        private string Fld_SDID;

        public string SDID
        {
            get { return Fld_SDID; }
            set { Fld_SDID = value; }
        }

        private string Fld_SFLeadID;

        public string SFLeadID
        {
            get { return Fld_SFLeadID; }
            set { Fld_SFLeadID = value; }
        }

        private string Fld_SFAccountID;

        public string SFAccountID
        {
            get { return Fld_SFAccountID; }
            set { Fld_SFAccountID = value; }
        }

        private string Fld_SFOpprotunityID;

        public string SFOpprotunityID
        {
            get { return Fld_SFOpprotunityID; }
            set { Fld_SFOpprotunityID = value; }
        }
    }

    public class OppObject
    {

        private List<OpportunityObject> Fld_opp;
        /// <summary>
        /// No constructor creates the list, so records is null until assigned, and callers must set
        /// it before adding to it or enumerating it.
        /// </summary>
        public List<OpportunityObject> records
        {
            get { return Fld_opp; }
            set { Fld_opp = value; }
        }

    }
    public class UpdateOpp
    {

        private List<UpdateOpportunity> Fld_opp;
        public List<UpdateOpportunity> records
        {
            get { return Fld_opp; }
            set { Fld_opp = value; }
        }

    }
    
    public class UpdateOppAnthe
    {

        private List<UpdateOpportunityAnthe> Fld_opp;
        public List<UpdateOpportunityAnthe> records
        {
            get { return Fld_opp; }
            set { Fld_opp = value; }
        }

    }

    /// <summary>
    /// Holds two string values, type and referenceId, which stay null until set and are not checked
    /// against each other.
    /// </summary>
    public class attributesObject
    {

        private string Fld_type;

        public string type
        {
            get { return Fld_type; }
            set { Fld_type = value; }
        }


        private string Fld_referenceId;

        public string referenceId
        {
            get { return Fld_referenceId; }
            set { Fld_referenceId = value; }
        }

    }

    public class InsertRemraks
    {
        private List<RemarksSF> Fld_opp;
        public List<RemarksSF> records
        {
            get { return Fld_opp; }
            set { Fld_opp = value; }
        }
    }

    public class RemarksSF
    {
        /// <summary>
        /// Unlike StudentMapping.SDID, this SDID is an int, so an unset value reads as 0 rather
        /// than null, and moving the value between the two classes needs a parse or format step.
        /// </summary>
        private int Fld_SDID;

        public int SDID
        {
            get { return Fld_SDID; }
            set { Fld_SDID = value; }
        }

        private string Fld_Remark;

        public string Remark
        {
            get { return Fld_Remark; }
            set { Fld_Remark = value; }
        }

        private string Fld_Createdby;

        public string Createdby
        {
            get { return Fld_Createdby; }
            set { Fld_Createdby = value; }
        }

        /// <summary>
        /// The created date is kept as a string rather than a DateTime, so no format is checked or
        /// enforced here.
        /// </summary>
        private string Fld_CreatedDate;

        public string CreatedDate
        {
            get { return Fld_CreatedDate; }
            set { Fld_CreatedDate = value; }
        }

        private string Fld_SFID;

        public string SFID
        {
            get { return Fld_SFID; }
            set { Fld_SFID = value; }
        }
    }

    public class UpdateOppwithPayment
    {

        private List<UpdateOpportunityPayment> Fld_opp;
        /// <summary>
        /// This has the same shape as the other records wrappers: the list starts null and must be
        /// assigned before use.
        /// </summary>
        public List<UpdateOpportunityPayment> records
        {
            get { return Fld_opp; }
            set { Fld_opp = value; }
        }

    }
}
