/*
 * Plain data carriers for course fee lines, category lookups and academic program records. Every
 * member is a public get/set property over its own private field, with no validation, defaults or
 * calculation. Amounts, percentages and dates are held as strings, except for one decimal in
 * SCH_DATA_TYPE, so any parsing, arithmetic or formatting is up to the code that fills or reads
 * them. The three fee shapes build on one set of six fields and differ only in whether they add a
 * course id and the after-concession fields.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// Base fee line: type, title, due date and three amounts, all strings. Nothing here checks
    /// that Total equals Base plus STax.
    /// </summary>
    public class CourseFeesChildModel
    {
        private string _item_type;
        /// <summary>
        /// The property names mix snake case and Pascal case and differ from their fields, so any
        /// name-based mapping sees these exact property spellings. Renaming one changes what such a
        /// mapping matches.
        /// </summary>
        public string item_type { get => _item_type; set => _item_type = value; }

        private string item_type_title;
        public string Item_type_title { get => item_type_title; set => item_type_title = value; }

        private string _orig_due_date;
        /// <summary>
        /// A string keeps the due date exactly as supplied, and no date parsing or checking takes
        /// place.
        /// </summary>
        public string orig_due_date { get => _orig_due_date; set => _orig_due_date = value; }

        private string _base;
        public string Base { get => _base; set => _base = value; }

        private string sTax;
        public string STax { get => sTax; set => sTax = value; }

        private string total;
        public string Total { get => total; set => total = value; }
    }
    /// <summary>
    /// The six base fields plus crse_id, so each fee line also carries a course id.
    /// </summary>
    public class CourseFeesSecurityModelWithoutConcession
    {
        private string _item_type;
        public string item_type { get => _item_type; set => _item_type = value; }

        private string item_type_title;
        public string Item_type_title { get => item_type_title; set => item_type_title = value; }

        private string _orig_due_date;
        public string orig_due_date { get => _orig_due_date; set => _orig_due_date = value; }

        private string _base;
        public string Base { get => _base; set => _base = value; }

        private string sTax;
        public string STax { get => sTax; set => sTax = value; }

        private string total;
        public string Total { get => total; set => total = value; }

        private string _crse_id;
        public string crse_id { get => _crse_id; set => _crse_id = value; }
    }
    /// <summary>
    /// The most complete fee shape: crse_id, the six base fields, five concession fields and
    /// Remarks.
    /// </summary>
    public class CourseFeesSecurityModelWithConcession
    {
        private string _item_type;
        public string item_type { get => _item_type; set => _item_type = value; }

        private string item_type_title;
        public string Item_type_title { get => item_type_title; set => item_type_title = value; }

        private string _orig_due_date;
        public string orig_due_date { get => _orig_due_date; set => _orig_due_date = value; }

        private string _base;
        public string Base { get => _base; set => _base = value; }

        private string sTax;
        public string STax { get => sTax; set => sTax = value; }

        private string total;
        public string Total { get => total; set => total = value; }

        private string _crse_id;
        public string crse_id { get => _crse_id; set => _crse_id = value; }

        private string base_after_con;
        /// <summary>
        /// The after-concession values are stored alongside the originals, not derived from them.
        /// For example, setting Base to "1000" and CONCESSION_PERC to "10" leaves BASE_AFTER_CON
        /// null until a caller sets it, for instance to "900".
        /// </summary>
        public string BASE_AFTER_CON { get => base_after_con; set => base_after_con = value; }

        private string tax_after_con;
        public string TAX_AFTER_CON { get => tax_after_con; set => tax_after_con = value; }

        private string total_after_con;
        public string TOTAL_AFTER_CON { get => total_after_con; set => total_after_con = value; }

        private string concession;
        public string CONCESSION { get => concession; set => concession = value; }

        private string concession_perc;
        public string CONCESSION_PERC { get => concession_perc; set => concession_perc = value; }

        private string remarks;
        public string Remarks { get => remarks; set => remarks = value; }
    }

    /// <summary>
    /// The same fields as CourseFeesSecurityModelWithConcession without crse_id, so these lines
    /// carry no course id.
    /// </summary>
    public class CourseFeesChildModelNEW
    {
        private string _item_type;
        public string item_type { get => _item_type; set => _item_type = value; }

        private string item_type_title;
        public string Item_type_title { get => item_type_title; set => item_type_title = value; }

        private string _orig_due_date;
        public string orig_due_date { get => _orig_due_date; set => _orig_due_date = value; }

        private string _base;
        public string Base { get => _base; set => _base = value; }

        private string sTax;
        public string STax { get => sTax; set => sTax = value; }

        private string total;
        public string Total { get => total; set => total = value; }

        private string base_after_con;
        public string BASE_AFTER_CON { get => base_after_con; set => base_after_con = value; }

        private string tax_after_con;
        public string TAX_AFTER_CON { get => tax_after_con; set => tax_after_con = value; }

        private string total_after_con;
        public string TOTAL_AFTER_CON { get => total_after_con; set => total_after_con = value; }

        private string concession;
        public string CONCESSION { get => concession; set => concession = value; }

        private string concession_perc;
        public string CONCESSION_PERC { get => concession_perc; set => concession_perc = value; }

        private string remarks;
        public string Remarks { get => remarks; set => remarks = value; }
    }

    /// <summary>
    /// Three category levels as strings plus one decimal percentage.
    /// </summary>
    public class SCH_DATA_TYPE
    {
        private string CategoryString;
        public string CATEGORY_V { get => CategoryString; set => CategoryString = value; }

        private string Sub_Category;
        public string SUB_CATEGORY { get => Sub_Category; set => Sub_Category = value; }

        private string Sub_Sub_Category;
        public string SUB_SUB_CATEGORY { get => Sub_Sub_Category; set => Sub_Sub_Category = value; }

        /// <summary>
        /// PERCENTAGE_V is the only non-string value in these classes. An unset instance reads 0
        /// here, while every string property reads null.
        /// </summary>
        private decimal Centageof50Per;
        public decimal PERCENTAGE_V { get => Centageof50Per; set => Centageof50Per = value; }

    }

    /// <summary>
    /// Holds two strings, CrsCategory and CrsCategoryName, with no link enforced between them.
    /// </summary>
    public class CourseCatName
    {
        private string _CrsCategory;
        public string CrsCategory { get => _CrsCategory; set => _CrsCategory = value; }

        private string _CrsCategoryName;
        public string CrsCategoryName { get => _CrsCategoryName; set => _CrsCategoryName = value; }
    }

    /// <summary>
    /// Wraps a single string in an object. Str stays null until it is assigned.
    /// </summary>
    public class ErpString
    {
        private string _Str;
        public string Str { get => _Str; set => _Str = value; }
    }

    /// <summary>
    /// Four independent strings. Nothing enforces any relation among program, institution, group
    /// and plan.
    /// </summary>
    public class ACAD_PROG
    {
        private string _AcadProg;
        public string AcadProg { get => _AcadProg; set => _AcadProg = value; }

        private string _Institution;
        public string Institution { get => _Institution; set => _Institution = value; }

        private string _AcadGroup;
        public string AcadGroup { get => _AcadGroup; set => _AcadGroup = value; }

        private string _AcadPlan;
        public string AcadPlan { get => _AcadPlan; set => _AcadPlan = value; }

    }
}
