/*
 * Defines a record's type and reference id, plus a wrapper around a RemarksSF list.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class attributesObjectSF
    {

        public string type { get; set; }
        public string referenceId { get; set; }
    }


    public class InsertRemraks  
    {


        public List<RemarksSF> records { get; set; }

    }
}
