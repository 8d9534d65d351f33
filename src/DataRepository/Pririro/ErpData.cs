/*
 * Maps ERP codes to the matching ids and descriptions, and calls ERP stored procedures, all
 * against one Oracle database. Callers get back single strings, a small country object or
 * DataTables. Every method opens its own OracleConnection, so the connection string is the only
 * state the methods share, and they can be called in any order. The lookup methods run a
 * parameterized select and read only the first row; they return an empty string when no row
 * matches, and many of them also do so on any exception. The stored-procedure methods bind input
 * values plus a P_RESULT ref cursor, fill a DataSet and return its first table, or an empty
 * DataTable after logging the failure through ExLog.
 */
using IxriDor.Util;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Configuration;
using System.Data;
using System.Reflection;

namespace IxriDor.DataRepository.Pririro
{
    public class ErpData
    {
        /// <summary>
        /// Read by the field initializer each time an ErpData is constructed. If the ErpConnetion
        /// key is missing, the indexer returns null and ToString throws, so construction itself
        /// fails. The inline-SQL methods use this field, while the stored-procedure methods read
        /// the same setting again themselves.
        /// </summary>
        private string connection = ConfigurationManager.AppSettings["ErpConnetion"].ToString();

        #region GetSalefOrceDatafromERP

        /// <summary>
        /// This method returns Stream from SDFC
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string getSDFCStream(string stream)
        {
            // Stays "" when no row matches and also when anything throws, because the catch below
            // is empty, so callers cannot tell a miss from a failure.
            string streamedit = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            try
            {
                // Both sides are upper-cased, the column in SQL and the input at the next line, so
                // 'science' and 'SCIENCE' select the same row. A null stream throws at ToUpper,
                // which the empty catch turns into "".
                dcmd.CommandText = "select aes_sfdc_acd_gr_id from PS_AES_SFDC_ACGR_V where upper(ACAD_GROUP)=:p_stream";
                dcmd.Parameters.Add(new OracleParameter("p_stream", stream.ToUpper()));
                dcmd.Connection = conn;
                // The timeout is in seconds, so a slow view can hold the caller for up to three
                // minutes before the command fails.
                dcmd.CommandTimeout = 180;
                // The connection is opened explicitly, and DataAdapter.Fill leaves an already-open
                // connection open, so closing it is left to the finally block.
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                // No ORDER BY is given, so if several rows match, the one returned is whichever
                // the database lists first.
                if (Dt.Rows.Count > 0)
                {
                    streamedit = Dt.Rows[0]["aes_sfdc_acd_gr_id"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The state check covers the case where Open itself threw and the connection never
                // opened.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return streamedit;
        }

        /// <summary>
        /// This method returns Student Status 
        /// </summary>
        /// <returns></returns>
        public DataTable getStudentStatus()
        {
            // Unlike the string lookups, this method has no try or catch, so a failure while
            // opening or filling reaches the caller as an exception.
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            // select * makes the returned columns whatever the view defines, so callers index them
            // by the view's column names.
            dcmd.CommandText = "select * from PS_AES_SFDC_PRAC_V";
            dcmd.Connection = conn;
            dcmd.CommandTimeout = 180;
            conn.Open();
            OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
            compddladp.Fill(Dt);
            return Dt;
        }

        /// <summary>
        /// This method returns Item Type
        /// </summary>
        /// <returns></returns>
        public DataTable getItemType()
        {
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            dcmd.CommandText = "select * from PS_AES_SFDC_ITYP_V";
            dcmd.Connection = conn;
            dcmd.CommandTimeout = 180;
            // The connection is opened before the try, so a failed Open propagates without
            // reaching the finally; once open, the finally closes it even if Fill throws.
            conn.Open();
            OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
            try
            {
                compddladp.Fill(Dt);
            }
            finally
            {
                conn.Close();
            }
            return Dt;
        }

        /// <summary>
        /// This method returns Acad Career
        /// </summary>
        /// <param name="AcadCarrer"></param>
        /// <returns></returns>
        public string GetSDFCAcadCarrer(string AcadCarrer)
        {
            string CareeridEditUser = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            try
            {
                // The match on acad_career is exact and case-sensitive, unlike the stream and
                // state lookups, which upper-case both sides.
                dcmd.CommandText = "select aes_sfdc_career_id from PS_AES_SFDC_CAR_VW where acad_career =:p_acadcareer";
                dcmd.Parameters.Add(new OracleParameter("p_acadcareer", AcadCarrer));
                dcmd.CommandTimeout = 180;
                dcmd.Connection = conn;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    CareeridEditUser = Dt.Rows[0]["aes_sfdc_career_id"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return CareeridEditUser;
        }

        /// <summary>
        /// This method returns Erp Course Id
        /// </summary>
        /// <param name="Course"></param>
        /// <param name="Term"></param>
        /// <param name="CourseClass"></param>
        /// <param name="Campus"></param>
        /// <returns></returns>
        public string getErpCourse(string Course, string Term, string CourseClass, string Campus)
        {

            // Returns "" when no course matches all four filters or when any exception occurs.
            string course = "";
            DataTable dt = new DataTable();
            OracleConnection con = new OracleConnection(connection);
            try
            {
                OracleCommand cmd2 = new OracleCommand();
                // All four conditions must hold. Term is compared with the Year column, and only
                // the first three characters of Campus are compared, so a stored campus 'ABC01'
                // matches p_campus 'ABC', while a p_campus longer than three characters can never
                // match.
                cmd2.CommandText = "select AES_SFDC_CRSE_ID from PS_AES_SFDC_CRSE_V where  Year=:p_term and CRSE_ATTR_VALUE=:p_courseclass and crse_ID =:p_course and SUBSTR(Campus,1,3)=:p_campus";
                // The parameters are added in the same order as their placeholders appear in the
                // SQL text, which matters because OracleCommand binds by position unless
                // BindByName is set.
                cmd2.Parameters.Add(new OracleParameter("p_term", Term));
                cmd2.Parameters.Add(new OracleParameter("p_courseclass", CourseClass));
                cmd2.Parameters.Add(new OracleParameter("p_course", Course));
                cmd2.Parameters.Add(new OracleParameter("p_campus", Campus));
                cmd2.CommandTimeout = 180;
                cmd2.Connection = con;
                con.Open();
                OracleDataAdapter ddladp = new OracleDataAdapter(cmd2);
                ddladp.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // DataRow lookup by column name falls back to a case-insensitive match, so the
                    // lower-case name finds the upper-case column that Oracle returns.
                    course = dt.Rows[0]["aes_sfdc_crse_id"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return course;
        }

        /// <summary>
        /// This method returns Erp Country
        /// </summary>
        /// <param name="Country"></param>
        /// <returns></returns>
        public Erp_Country getSDFCCountry(string Country)
        {
            // The object is created before the query, so callers never get null. On no match its
            // three properties are set to "", but if an exception occurs they are left null.
            Erp_Country objCountry = new Erp_Country();
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            try
            {
                OracleCommand dcmd = new OracleCommand();
                // The three selected columns feed CountryCode, CountryName and SaleForceId in that
                // order.
                dcmd.CommandText = " select Country, descr,aes_sfdc_country from PS_AES_SFDC_CNTR_V where upper(Country)=:p_country";
                dcmd.Parameters.Add(new OracleParameter("p_country", Country));
                dcmd.CommandTimeout = 180;
                dcmd.Connection = conn;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    var data = Dt.Rows[0]["Country"].ToString();
                    var descr = Dt.Rows[0]["descr"].ToString();
                    var sdfccountry = Dt.Rows[0]["aes_sfdc_country"].ToString();
                    objCountry.CountryCode = data;
                    objCountry.CountryName = descr;
                    objCountry.SaleForceId = sdfccountry;
                }
                else
                {
                    objCountry.CountryCode = "";
                    objCountry.CountryName = "";
                    objCountry.SaleForceId = "";
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Close is called without a state check; closing a connection that never opened is
                // allowed and does nothing.
                conn.Close();
            }
            return objCountry;
        }

        /// <summary>
        /// This method returns SDFC State
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public string getSDFCState(string state)
        {
            string editstate = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            try
            {
                OracleCommand dcmd = new OracleCommand();
                // Rows are limited to the one country code fixed in the query, so a state name
                // from any other country returns "".
                dcmd.CommandText = "select aes_sfdc_state_id from PS_AES_SFDC_STAT_V where upper(State) =:p_state and upper(Country) ='IND'";
                // The input is upper-cased to match upper(State). A null state throws here, and
                // the catch returns "".
                dcmd.Parameters.Add(new OracleParameter("p_state", state.ToUpper()));
                dcmd.CommandTimeout = 180;
                dcmd.Connection = conn;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    editstate = Dt.Rows[0]["aes_sfdc_state_id"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                conn.Close();
            }
            return editstate;
        }

        /// <summary>
        /// This method returns Branch
        /// </summary>
        /// <param name="Center"></param>
        /// <returns></returns>
        public string getBranch(string Center)
        {
            string Business_unit = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            try
            {
                // substr with -3 takes the last three characters of business_unit, so a center
                // '123' matches a business unit 'XYZ123'.
                dcmd.CommandText = "select aes_sfdc_bus_unit from ps_aes_sfdc_bu_vw where substr(business_unit,-3)=:p_center";
                dcmd.Parameters.Add(new OracleParameter("p_center", Center));
                dcmd.Connection = conn;
                dcmd.CommandTimeout = 180;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    Business_unit = Dt.Rows[0]["aes_sfdc_bus_unit"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return Business_unit;
        }

        /// <summary>
        /// This method returns Campus
        /// </summary>
        /// <param name="centerid"></param>
        /// <returns></returns>
        public string getCampusFromcenter(string centerid)
        {
            string Campusname = "";
            OracleConnection conn = new OracleConnection(connection);
            try
            {
                DataTable Dt = new DataTable();
                OracleCommand dcmd = new OracleCommand();
                // The input is used as a prefix in a LIKE pattern. For example, 'AB' matches
                // campuses 'AB' and 'ABC', and any % or _ inside the input also acts as a
                // wildcard.
                dcmd.CommandText = "select Campus from PS_CAMPUS_TBL where campus like :p_centerid || '%'";
                dcmd.Parameters.Add(new OracleParameter("p_centerid", centerid));
                dcmd.CommandTimeout = 180;
                dcmd.Connection = conn;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    // With a prefix match several campuses can qualify; only the first row
                    // returned is used.
                    Campusname = Dt.Rows[0]["Campus"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The reset keeps the result "" even if the failure came after Campusname had been
                // assigned.
                Campusname = "";
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return Campusname;
        }

        /// <summary>
        /// This method returns Term Id
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public string getTermsfromid(string term)
        {
            string TermEdit = string.Empty;
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            try
            {
                OracleCommand dcmd = new OracleCommand();
                // strm is matched exactly against the input; a term with no row gives "".
                dcmd.CommandText = "select  aes_sfdc_term_id from PS_AES_SFDC_TRM_VW where strm =:p_term";
                dcmd.Parameters.Add(new OracleParameter("p_term", term));
                dcmd.Connection = conn;
                dcmd.CommandTimeout = 180;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                compddladp.Fill(Dt);
                if (Dt.Rows.Count > 0)
                {
                    TermEdit = Dt.Rows[0]["aes_sfdc_term_id"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return TermEdit;
        }

        /// <summary>
        /// This method returns SchollSFDC
        /// </summary>
        /// <param name="Schoolname"></param>
        /// <returns></returns>
        public string getSchoolSFDC(string Schoolname)
        {
            string schoolidsf = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            dcmd.CommandText = "select AES_SFDC_School from PS_AES_SFDC_SCHL_V where Ext_ORG_ID =:p_schoolname";
            dcmd.Parameters.Add(new OracleParameter("p_schoolname", Schoolname));
            dcmd.CommandTimeout = 180;
            dcmd.Connection = conn;
            // Open happens outside the try, so a connection failure propagates to the caller
            // instead of returning "".
            conn.Open();
            OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
            try
            {
                compddladp.Fill(Dt);
            }
            finally
            {
                conn.Close();
            }
            // The row is read after the connection is closed; this works because Fill has already
            // copied the results into the in-memory DataTable.
            if (Dt.Rows.Count > 0)
            {
                schoolidsf = Dt.Rows[0]["AES_SFDC_School"].ToString();
            }
            return schoolidsf;
        }

        /// <summary>
        /// This methid returns School LMS
        /// </summary>
        /// <param name="ERPSchoolid"></param>
        /// <returns></returns>
        public string getSchoolLMS(string ERPSchoolid)
        {
            string schoolname = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            // This reads the same view and key as getSchoolSFDC but returns the Descr column, so
            // one Ext_ORG_ID yields both values.
            dcmd.CommandText = "select Descr from PS_AES_SFDC_SCHL_V where Ext_ORG_ID =:p_schoolid";
            dcmd.Parameters.Add(new OracleParameter("p_schoolid", ERPSchoolid));
            dcmd.CommandTimeout = 180;
            dcmd.Connection = conn;
            conn.Open();
            OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
            try
            {
                compddladp.Fill(Dt);
            }
            finally
            {
                conn.Close();
            }
            if (Dt.Rows.Count > 0)
            {
                schoolname = Dt.Rows[0]["Descr"].ToString();
            }
            return schoolname;
        }

        /// <summary>
        /// This method Returns ClassSFDC
        /// </summary>
        /// <param name="ClassSF"></param>
        /// <returns></returns>
        public string GetClassSFDC(string ClassSF)
        {
            string cls = string.Empty;
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            // The CASE maps attribute values '7' to '13' to labels: '9' gives 'IX' and '13' gives
            // '12th Passed'. Any other value yields NULL, which ToString turns into "". DISTINCT
            // merges duplicate labels, but a course with several attribute values still returns
            // several rows, of which only the first is used.
            dcmd.CommandText = "select  distinct case when  CRSE_ATTR_VALUE  ='9' then 'IX' when  CRSE_ATTR_VALUE  ='8' then 'VIII' " +
                "when  CRSE_ATTR_VALUE  ='7' then 'VII' when  CRSE_ATTR_VALUE  ='10' then 'X' when  CRSE_ATTR_VALUE  ='11' then 'XI' " +
                "when  CRSE_ATTR_VALUE  ='12' then 'XII' when  CRSE_ATTR_VALUE  ='13' then '12th Passed' end as ClassCourse from PS_AES_SFDC_CRSE_V where CRSE_ID=:p_crseid";
            dcmd.Parameters.Add(new OracleParameter("p_crseid", ClassSF));
            dcmd.Connection = conn;
            dcmd.CommandTimeout = 180;
            // As in the school lookups, only Fill sits in the try/finally; an Open failure
            // propagates.
            conn.Open();
            OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
            try
            {
                compddladp.Fill(Dt);
            }
            finally
            {
                conn.Close();
            }
            if (Dt.Rows.Count > 0)
            {
                cls = Dt.Rows[0]["ClassCourse"].ToString();
            }
            return cls;
        }

        /// <summary>
        /// category and category_cd default to "", so callers that leave them out still pass all
        /// seven inputs.
        /// </summary>
        public DataTable WebConcessionCategoryERP(string PSID, string BU, string Acad_Career, string acad_group, string term, string category = "", string category_cd = "")
        {
            DataSet DSwebCategory = new DataSet();
            DataTable webconcegoryitem = new DataTable();
            string sp = string.Empty;
            // Starts as "Failed" and becomes "Success" only after Fill and table extraction both
            // succeed; this value is written to the API log below.
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                // The using block disposes the connection even when an exception leaves it early.
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    sp = "PS_AES_CONCESSIONCATEGORYWEB";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    // Every input is declared as Varchar2 with size 20. OracleCommand binds by
                    // position by default, so the Add calls below must follow the procedure's
                    // parameter order, whatever the names say.
                    OracleParameter Parm_PSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter Parm_Acad_Career = new OracleParameter("Acad_Career", OracleDbType.Varchar2, 20, Acad_Career, ParameterDirection.Input);
                    OracleParameter Parm_BU = new OracleParameter("BU", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter Parm_Acad_Group = new OracleParameter("Acad_Group", OracleDbType.Varchar2, 20, acad_group, ParameterDirection.Input);
                    OracleParameter Parm_Term = new OracleParameter("Term", OracleDbType.Varchar2, 20, term, ParameterDirection.Input);
                    OracleParameter Parm_category = new OracleParameter("category", OracleDbType.Varchar2, 20, category, ParameterDirection.Input);
                    OracleParameter Parm_category_cd = new OracleParameter("category_cd", OracleDbType.Varchar2, 20, category_cd, ParameterDirection.Input);
                    // The ref cursor output carries the procedure's result set, which the adapter
                    // reads into the DataSet.
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    oracleCommand.Parameters.Add(Parm_PSID);
                    oracleCommand.Parameters.Add(Parm_Acad_Career);
                    oracleCommand.Parameters.Add(Parm_BU);
                    oracleCommand.Parameters.Add(Parm_Acad_Group);
                    oracleCommand.Parameters.Add(Parm_Term);
                    oracleCommand.Parameters.Add(Parm_category);
                    oracleCommand.Parameters.Add(Parm_category_cd);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DSwebCategory);
                    // Only the first table is kept. If the procedure returns no table, Tables[0]
                    // throws, and the catch leaves an empty DataTable.
                    webconcegoryitem = DSwebCategory.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended so the API log shows why the call failed.
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            // This runs after both the success and the failure path, so every call writes one API
            // log row keyed by PSID.
            ExLog.InsertAPILog("WebConcessionCategoryFromERP", "Website", PSID, StatusincertAPILog, "");
            return webconcegoryitem;
        }

        /// <summary>
        /// Same flow as WebConcessionCategoryERP: five inputs and a P_RESULT cursor passed to a
        /// different procedure, logged under "GetConcCatWebERP".
        /// </summary>
        public DataTable GetConcCatWebERP(string PSID, string ACAD_CAREER, string BU, string STRM, string CRSE_ID)
        {
            DataSet DSwebCategory = new DataSet();
            DataTable webconcegoryitem = new DataTable();
            string sp = string.Empty;
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    sp = "PS_AES_CONCESSIONCATEGORY_WEB";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    // With positional binding, the P_ names only label the values; the order of
                    // the Add calls decides which procedure argument receives which value.
                    OracleParameter Parm_PSID = new OracleParameter("P_PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter Parm_Acad_Career = new OracleParameter("P_ACAD_CAREER", OracleDbType.Varchar2, 20, ACAD_CAREER, ParameterDirection.Input);
                    OracleParameter Parm_BU = new OracleParameter("P_BU", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter Parm_TERM = new OracleParameter("P_TERM", OracleDbType.Varchar2, 20, STRM, ParameterDirection.Input);
                    OracleParameter Parm_CRSE_ID = new OracleParameter("P_CRSE_ID", OracleDbType.Varchar2, 20, CRSE_ID, ParameterDirection.Input);
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    oracleCommand.Parameters.Add(Parm_PSID);
                    oracleCommand.Parameters.Add(Parm_Acad_Career);
                    oracleCommand.Parameters.Add(Parm_BU);
                    oracleCommand.Parameters.Add(Parm_TERM);
                    oracleCommand.Parameters.Add(Parm_CRSE_ID);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DSwebCategory);
                    webconcegoryitem = DSwebCategory.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            ExLog.InsertAPILog("GetConcCatWebERP", "Website", PSID, StatusincertAPILog, "");
            return webconcegoryitem;
        }

        /// <summary>
        /// Same inputs as GetConcCatWebERP, but calls PS_AES_CONC_EX_GARVONIX and names the term
        /// parameter P_STRM rather than P_TERM.
        /// </summary>
        public DataTable GetConcExAakashianERP(string PSID, string ACAD_CAREER, string BU, string STRM, string CRSE_ID)
        {
            DataSet DataSetConcExAa = new DataSet();
            DataTable dtConcExAa = new DataTable();
            string sp = string.Empty;
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    // Apart from the procedure name and the P_STRM label, the command is built
                    // exactly as in GetConcCatWebERP.
                    sp = "PS_AES_CONC_EX_GARVONIX";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    OracleParameter Parm_PSID = new OracleParameter("P_PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter Parm_Acad_Career = new OracleParameter("P_ACAD_CAREER", OracleDbType.Varchar2, 20, ACAD_CAREER, ParameterDirection.Input);
                    OracleParameter Parm_BU = new OracleParameter("P_BU", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter Parm_TERM = new OracleParameter("P_STRM", OracleDbType.Varchar2, 20, STRM, ParameterDirection.Input);
                    OracleParameter Parm_CRSE_ID = new OracleParameter("P_CRSE_ID", OracleDbType.Varchar2, 20, CRSE_ID, ParameterDirection.Input);
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    oracleCommand.Parameters.Add(Parm_PSID);
                    oracleCommand.Parameters.Add(Parm_Acad_Career);
                    oracleCommand.Parameters.Add(Parm_BU);
                    oracleCommand.Parameters.Add(Parm_TERM);
                    oracleCommand.Parameters.Add(Parm_CRSE_ID);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DataSetConcExAa);
                    dtConcExAa = DataSetConcExAa.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            // The API log row is keyed by PSID and filed under the method's name.
            ExLog.InsertAPILog("GetConcExAakashianERP", "Website", PSID, StatusincertAPILog, "");
            return dtConcExAa;
        }

        /// <summary>
        /// Extends the five concession inputs with SubCategory and SubSubCategory, each bound as
        /// Varchar2 with size 20.
        /// </summary>
        public DataTable GetAllConcession(string PSID, string ACAD_CAREER, string BU, string STRM, string CRSE_ID, string SubCategory, string SubSubCategory)
        {
            DataSet DataSetConcExAa = new DataSet();
            DataTable dtConcExAA = new DataTable();
            string sp = string.Empty;
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    sp = "PS_AES_CONC_ALL";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    OracleParameter Parm_PSID = new OracleParameter("P_PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter Parm_Acad_Career = new OracleParameter("P_ACAD_CAREER", OracleDbType.Varchar2, 20, ACAD_CAREER, ParameterDirection.Input);
                    OracleParameter Parm_BU = new OracleParameter("P_BU", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter Parm_TERM = new OracleParameter("P_STRM", OracleDbType.Varchar2, 20, STRM, ParameterDirection.Input);
                    OracleParameter Parm_CRSE_ID = new OracleParameter("P_CRSE_ID", OracleDbType.Varchar2, 20, CRSE_ID, ParameterDirection.Input);
                    OracleParameter Parm_SubCategory = new OracleParameter("P_SubCategory", OracleDbType.Varchar2, 20, SubCategory, ParameterDirection.Input);
                    OracleParameter Parm_SubSubCategory = new OracleParameter("P_SubSubCategory", OracleDbType.Varchar2, 20, SubSubCategory, ParameterDirection.Input);
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    // The seven inputs are added in procedure order and the cursor comes last,
                    // matching the other ref-cursor calls.
                    oracleCommand.Parameters.Add(Parm_PSID);
                    oracleCommand.Parameters.Add(Parm_Acad_Career);
                    oracleCommand.Parameters.Add(Parm_BU);
                    oracleCommand.Parameters.Add(Parm_TERM);
                    oracleCommand.Parameters.Add(Parm_CRSE_ID);
                    oracleCommand.Parameters.Add(Parm_SubCategory);
                    oracleCommand.Parameters.Add(Parm_SubSubCategory);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DataSetConcExAa);
                    dtConcExAA = DataSetConcExAa.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            // API log rows for this method are filed under "GetAllConcessionERP", not under the
            // method name.
            ExLog.InsertAPILog("GetAllConcessionERP", "Website", PSID, StatusincertAPILog, "");
            return dtConcExAA;
        }


        /// <summary>
        /// Sends the student's identifying details to PS_VALIDATEPSID and returns the cursor rows,
        /// or an empty table on failure.
        /// </summary>
        public DataTable GetValidatePSID(string StudentName, string MobileNumber, string GuardianName, string DOB)
        {

            DataSet DSwebCategory = new DataSet();
            DataTable webconcegoryitem = new DataTable();
            string sp = string.Empty;
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    sp = "PS_VALIDATEPSID";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    // The mobile and date inputs are declared as Varchar2 with size 20. The names
                    // take their full length, as a full name is often longer.
                    OracleParameter Parm_StudentName = new OracleParameter("StudentName", OracleDbType.Varchar2, StudentName, ParameterDirection.Input);
                    OracleParameter Parm_MobileNumber = new OracleParameter("MobileNumber", OracleDbType.Varchar2, 20, MobileNumber, ParameterDirection.Input);
                    OracleParameter Parm_GuardianName = new OracleParameter("GuardianName", OracleDbType.Varchar2, GuardianName, ParameterDirection.Input);
                    OracleParameter Parm_DOB = new OracleParameter("DOB", OracleDbType.Varchar2, 20, DOB, ParameterDirection.Input);
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    oracleCommand.Parameters.Add(Parm_StudentName);
                    oracleCommand.Parameters.Add(Parm_MobileNumber);
                    oracleCommand.Parameters.Add(Parm_GuardianName);
                    oracleCommand.Parameters.Add(Parm_DOB);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DSwebCategory);
                    webconcegoryitem = DSwebCategory.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                // On failure the status text includes the DOB value that was sent, along with the
                // exception message.
                StatusincertAPILog = "Failed: DOB:" + DOB + ", Ex: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            // This log row is keyed by StudentName rather than by a PSID.
            ExLog.InsertAPILog("GetValidatePSID", "Website", StudentName, StatusincertAPILog, "");
            return webconcegoryitem;
        }

        /// <summary>
        /// Returns the PS_CHECKCOURSEPRICE cursor rows for one business unit, career, course and
        /// term.
        /// </summary>
        public DataTable CheckCoursePrice(string BUUnitId, string AcadCarrier, string CrseID, string Term)
        {

            DataSet DSwebCategory = new DataSet();
            DataTable webconcegoryitem = new DataTable();
            string sp = string.Empty;
            string StatusincertAPILog = "Failed";
            try
            {
                OracleDataAdapter DAOracle = new OracleDataAdapter();
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oracleCon.Open();
                    OracleCommand oracleCommand = oracleCon.CreateCommand();
                    sp = "PS_CHECKCOURSEPRICE";
                    oracleCommand.CommandText = sp;
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    // BUUnitId is declared with size 200, while the other inputs use 20.
                    OracleParameter Parm_BUUnitId = new OracleParameter("P_BUUnitId", OracleDbType.Varchar2, 200, BUUnitId, ParameterDirection.Input);
                    OracleParameter Parm_AcadCarrier = new OracleParameter("P_AcadCarrier", OracleDbType.Varchar2, 20, AcadCarrier, ParameterDirection.Input);
                    OracleParameter Parm_CrseID = new OracleParameter("P_CrseID", OracleDbType.Varchar2, 20, CrseID, ParameterDirection.Input);
                    OracleParameter Parm_Term = new OracleParameter("P_Term", OracleDbType.Varchar2, 20, Term, ParameterDirection.Input);
                    OracleParameter prc = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    oracleCommand.Parameters.Add(Parm_BUUnitId);
                    oracleCommand.Parameters.Add(Parm_AcadCarrier);
                    oracleCommand.Parameters.Add(Parm_CrseID);
                    oracleCommand.Parameters.Add(Parm_Term);
                    oracleCommand.Parameters.Add(prc);
                    DAOracle = new OracleDataAdapter(oracleCommand);
                    DAOracle.Fill(DSwebCategory);
                    webconcegoryitem = DSwebCategory.Tables[0];
                    StatusincertAPILog = "Success";
                }
            }
            catch (Exception ex)
            {
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            // The API log row for this call is keyed by BUUnitId.
            ExLog.InsertAPILog("CheckCoursePrice", "Website", BUUnitId, StatusincertAPILog, "");
            return webconcegoryitem;
        }

        /// <summary>
        /// Returns the PS_CHECKCOURSEPRICEWITHCONC cursor rows, including those tied to BATCHID. It
        /// returns an empty DataTable if the call fails or the first table has no rows.
        /// </summary>
        public DataTable GetCourseFeesWithConcession(string BATCHID, string BUUnitId, string AcadCarrier, string CrseID, string Term)
        {
            string sp = string.Empty;
            DataTable webconcegoryitem = new DataTable();
            string StatusincertAPILog = "Failed";
            try
            {
                DataSet DSwebCategory = new DataSet();
                // Both the connection and the command are disposed when the block ends, including
                // when an exception leaves it early.
                using (OracleConnection oracleCon = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                using (OracleCommand oracleCommand = new OracleCommand("PS_CHECKCOURSEPRICEWITHCONC", oracleCon))
                {
                    oracleCon.Open();
                    oracleCommand.CommandType = CommandType.StoredProcedure;
                    // These parameters set no Size; the values are added in the procedure's
                    // positional order, with BATCHID first.
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.Varchar2,
                        Direction = ParameterDirection.Input,
                        ParameterName = "BATCHID",
                        Value = BATCHID
                    });
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.Varchar2,
                        Direction = ParameterDirection.Input,
                        ParameterName = "P_BUUNITID",
                        Value = BUUnitId
                    });
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.Varchar2,
                        Direction = ParameterDirection.Input,
                        ParameterName = "P_ACADCARRIER",
                        Value = AcadCarrier
                    });
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.Varchar2,
                        Direction = ParameterDirection.Input,
                        ParameterName = "P_CRSEID",
                        Value = CrseID
                    });
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.Varchar2,
                        Direction = ParameterDirection.Input,
                        ParameterName = "P_TERM",
                        Value = Term
                    });
                    // The output cursor has no Value; the adapter fills it from the procedure's
                    // result set.
                    oracleCommand.Parameters.Add(new OracleParameter()
                    {
                        OracleDbType = OracleDbType.RefCursor,
                        Direction = ParameterDirection.Output,
                        ParameterName = "P_RESULT"
                    });
                    // The adapter is disposed after Fill; the rows it loaded stay in
                    // DSwebCategory.
                    using (OracleDataAdapter ad = new OracleDataAdapter(oracleCommand))
                    {
                        ad.SelectCommand = oracleCommand;
                        ad.Fill(DSwebCategory);
                    }
                }

                // The filled table is kept only if it has rows. Otherwise the method returns a new
                // DataTable with no columns, the same result a failure produces.
                if (DSwebCategory != null && DSwebCategory.Tables[0].Rows.Count > 0)
                    webconcegoryitem = DSwebCategory.Tables[0];
            }
            catch (Exception ex)
            {
                // Failures here go only to SaveExLog; this method writes no API log row.
                StatusincertAPILog = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sp);
            }
            return webconcegoryitem;
        }

        /// <summary>
        /// Inserts one price-breakup row for a batch. It returns BATCHID once the statement has
        /// run, or "" on any exception.
        /// </summary>
        public string SaveCourseFeeByBatchId(string BATCHID, string CATEGORY_V, string SUB_CATEGORY, string SUB_SUB_CATEGORY, string PERCENTAGE_V)
        {
            string editstate = "";
            DataTable Dt = new DataTable();
            OracleConnection conn = new OracleConnection(connection);
            OracleCommand dcmd = new OracleCommand();
            try
            {
                // The five values are bound as parameters, while CreatedDate is built from the
                // server's current local date, formatted as text inside the SQL.
                dcmd.CommandText = "INSERT INTO AES_CONC_PriceBreakupTmp " +
                    "(BATCHID,CATEGORY_V,SUB_CATEGORY,SUB_SUB_CATEGORY,PERCENTAGE_V,CreatedDate) " +
                    "VALUES(:p_batchid,:p_category,:p_subcategory,:p_subsubcategory,:p_percentage, " +
                    "TO_DATE('" + DateTime.Now.ToString("MM/dd/yyyy") + "','MM/DD/YY'))";
                dcmd.Parameters.Add(new OracleParameter("p_batchid", BATCHID));
                dcmd.Parameters.Add(new OracleParameter("p_category", CATEGORY_V));
                dcmd.Parameters.Add(new OracleParameter("p_subcategory", SUB_CATEGORY));
                dcmd.Parameters.Add(new OracleParameter("p_subsubcategory", SUB_SUB_CATEGORY));
                dcmd.Parameters.Add(new OracleParameter("p_percentage", PERCENTAGE_V.ToString()));
                dcmd.Connection = conn;
                dcmd.CommandTimeout = 180;
                conn.Open();
                OracleDataAdapter compddladp = new OracleDataAdapter(dcmd);
                // Fill is what executes the INSERT here; the statement returns no result set, so
                // Dt stays empty.
                compddladp.Fill(Dt);
                // A null BATCHID reaches the database as the bound value, then throws here after
                // the insert has already run, so the row exists but the method returns "".
                editstate = BATCHID.ToString();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return editstate;
        }

        /// <summary>
        /// Holds the three columns read by getSDFCCountry. Because it is nested, code outside
        /// ErpData refers to it as ErpData.Erp_Country.
        /// </summary>
        public class Erp_Country
        {
            /// <summary>
            /// Filled from the Country column; set to "" when no row matches, and left null if the
            /// lookup throws.
            /// </summary>
            public string CountryCode { get; set; }
            /// <summary>
            /// Filled from the descr column of the country view.
            /// </summary>
            public string CountryName { get; set; }
            /// <summary>
            /// Filled from the aes_sfdc_country column.
            /// </summary>
            public string SaleForceId { get; set; }
        }
        #endregion
    }
}
