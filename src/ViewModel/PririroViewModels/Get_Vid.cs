/*
 * Data holders in which every RootObject field is a list. Name and FieldMasterReferenceId each
 * wrap a single string value.
 */
using System.Collections.Generic;
using System.Web;


namespace IxriDor.ViewModel.PririroViewModels
{
    public class Name
    {
        public string value { get; set; }
    }

    public class FieldMasterReferenceId
    {
        public string value { get; set; }
    }

    public class RootObject
    {
        public List<Vid> vid { get; set; }
        public List<Name> name { get; set; }
        /// <summary>
        /// The lowercase, underscored spelling is kept, so name-based mapping sees it as written.
        /// </summary>
        public List<FieldMasterReferenceId> field_master_reference_id { get; set; }
    }

}
