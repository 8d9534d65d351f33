/*
 * Accepts a posted JSON batch of external test results, stamps every record with one batch GUID,
 * bulk-inserts the batch, and then scores each record per pattern range before writing one detail
 * row per range. PushExternalResultTB drives this flow; it uses toTbl to shape records into a
 * positional DataTable for the bulk copy, and calls ExternalResultDr for every database step. The
 * CreateMasterDetails methods build a master entry either from looked-up details or from values
 * passed in. StoredDatafromTBtoExternalResult moves rows fetched by GetResultTB into storage. Each
 * public entry point catches its own exceptions and turns them into a status string instead of
 * rethrowing.
 */
using IxriDor.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using IxriDor.DataRepository.ExternalResult;
using static IxriDor.ViewModel.ExternalResultModel;
using Newtonsoft.Json;
using System.Text;



namespace IxriDor.BussinessObject.ExternalResult
{
    using ExternalResult = IxriDor.ViewModel.ExternalResultModel.ExternalResult;

  public partial class ExternalResultBL
    {
        public int ResultWebAPILoginCount = 0;
        ExternalResultDr _edr;
        /// <summary>
        /// The instance-level _edr is built here, but each method below creates its own local
        /// ExternalResultDr for its database calls.
        /// </summary>
        public ExternalResultBL()
        {
          
            _edr = new ExternalResultDr();
        }

        /// <summary>
        /// Returns an empty string for oversized bodies, the status for code 1 / "Accepted" once
        /// the batch is processed, or code 4 / "Failed" if parsing, the bulk copy or a per-record
        /// ProcessExternalResult call throws.
        /// </summary>
        public string PushExternalResultTB(System.IO.Stream Data)
        {
            string status = "failed";
            string filepath = "";
            string rData = "";
            string errorcaption = string.Empty;
            bool isValidateSizeOk = true;
            string processor = string.Empty;
            string result = string.Empty;

            byte[] bytes = new App_Code.ApiUtil.ApiComUtil().get10MbBytes(Data);
            // Bodies longer than 1,000,000 bytes return an empty string at once, with no logging
            // and no status object, so callers must treat an empty reply as a rejected request.
            if (bytes.Length > 1000000)
            {
                isValidateSizeOk = false;
                return string.Empty;
            }
            string postDataString = System.Text.Encoding.UTF8.GetString(bytes);

           
            // The raw body is logged before it is parsed, so even payloads that later fail
            // deserialization leave a trace.
            ExLog.InsertAPILog("PushExternalResultTB", "IxriDor", postDataString, "", "");
            ExternalResultBL _bl = new ExternalResultBL();
            ExternalResultList ExternalList = new ExternalResultList();
            List<ExternalResult> rlist = new List<ExternalResult>();
            DataTable ptr = new DataTable();
            try
            {

                // A body of JSON null yields a null list, and the read of Result then throws into
                // the outer catch, which returns Failed.
                ExternalList = JsonConvert.DeserializeObject<ExternalResultList>(postDataString);

                rlist = ExternalList.Result;
                // A single GUID is shared by every record of this request. It must be assigned
                // before toTbl runs, because toTbl copies BatchId into the table, and
                // ProcessExternalResult later receives the same id.
                string guid = Guid.NewGuid().ToString();
                foreach (var rdata in rlist)
                {
                    rdata.BatchId = guid;
                }
                DataTable pt = new DataTable();
                pt = toTbl(rlist);
                ExternalResultDr edr = new ExternalResultDr();

                // The whole batch is inserted before any per-record work. An exception later in
                // the outer scope still returns Failed after this insert has already run.
                edr.InsertExternalResultdtDataBulkCopy(pt);

                foreach (ExternalResult indexrlist in rlist)
                {
                    string TID = indexrlist.TID;
                    string rollno = indexrlist.RollNo;
                    string batchId = indexrlist.BatchId;
                    string correctquestions = indexrlist.CorrectQuestions;
                    string incorrectquestions = indexrlist.IncorrectQuestions;
                    string skippedquestions = indexrlist.SkippedQuestions;
                    // This call sits outside the inner try, so an exception here ends the whole
                    // loop and reaches the outer catch instead of being logged and skipped.
                    edr.ProcessExternalResult(TID, rollno, batchId);
                    try
                    {

                        // Each pattern row describes an inclusive question range [FromQuestion,
                        // ToQuestion] with its SubjectId and marks per right and wrong answer. If
                        // no rows come back, pddata stays empty and no detail rows are written for
                        // this record.
                        DataTable dt = edr.GetPatternDetails(TID);
                        string[] QuesCorrectArray;
                        string[] QuesIncorrectArray;
                        string[] QuesSkippedArray;

                        List<PatternDetailsModel> pddata = new List<PatternDetailsModel>();
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                PatternDetailsModel data = new PatternDetailsModel();
                                data.PatternId = Convert.ToInt32(dt.Rows[i]["PatternId"]);
                                data.FromQuestion = Convert.ToInt32(dt.Rows[i]["FromQuestion"]);
                                data.ToQuestion = Convert.ToInt32(dt.Rows[i]["ToQuestion"]);
                                data.SubjectId = Convert.ToInt32(dt.Rows[i]["SubjectId"]);
                                data.Order = Convert.ToInt32(dt.Rows[i]["Order"]);
                                data.RightAnswer = Convert.ToDouble(dt.Rows[i]["RightAnswer"]);
                                data.WrongAnswer = Convert.ToDouble(dt.Rows[i]["WrongAnswer"]);
                                pddata.Add(data);
                            }

                        }


                        // A null question list throws here, and int.Parse below throws on
                        // non-numeric or empty entries such as "3,,5". The inner catch logs either
                        // case and the loop moves on to the next record.
                        QuesCorrectArray = correctquestions.Split(',');
                        QuesIncorrectArray = incorrectquestions.Split(',');
                        QuesSkippedArray = skippedquestions.Split(',');

                        int cCorrect = 0;
                        int cIncorrect = 0;
                        int cSkipped = 0;


                        int[] numsCorrect = new int[0];
                        int[] numsIncorrect = new int[0];
                        int[] numsSkipped = new int[0];
                        // Splitting "" yields one empty element, so an empty list is detected by
                        // checking only the first element. It then leaves the array empty and the
                        // count at zero.
                        if (QuesCorrectArray[0] != "")
                        {
                            numsCorrect = Array.ConvertAll(QuesCorrectArray, int.Parse);
                            // Sorting makes each per-range list come out in ascending order. For
                            // example, "45,3,12" becomes 3,12,45.
                            Array.Sort(numsCorrect);
                            cCorrect = numsCorrect.Count();
                        }
                        if (QuesIncorrectArray[0] != "")
                        {
                            numsIncorrect = Array.ConvertAll(QuesIncorrectArray, int.Parse);
                            Array.Sort(numsIncorrect);
                            cIncorrect = numsIncorrect.Count();
                        }
                        if (QuesSkippedArray[0] != "")
                        {
                            numsSkipped = Array.ConvertAll(QuesSkippedArray, int.Parse);
                            Array.Sort(numsSkipped);
                            cSkipped = numsSkipped.Count();
                        }



                        // Each pattern range is scored on its own. Because both bounds are
                        // inclusive, a question number lying in two overlapping ranges is counted
                        // in both.
                        foreach (var item in pddata)
                        {
                            int qFrom = item.FromQuestion;
                            int qTo = item.ToQuestion;
                            int ctype = item.SubjectId;
                            double rCorrect = item.RightAnswer;
                            double rIncorrect = item.WrongAnswer;
                            string corrquestions = "";
                            string incorrquestions = "";
                            string skipquestions = "";
                            StringBuilder clst = new StringBuilder();
                            StringBuilder ilst = new StringBuilder();
                            StringBuilder slst = new StringBuilder();
                            int correctCount = 0;
                            int incorrectCount = 0;
                            int skippedCount = 0;
                            if (cCorrect > 0)
                            {
                                for (int i = 0; i < cCorrect; i++)
                                {
                                    int Loopfirstnum = numsCorrect[i];
                                    // Example: with sorted correct answers 3,12,45 and the range
                                    // 1–20, the values 3 and 12 match and the builder holds
                                    // "3,12,".
                                    if (Loopfirstnum >= qFrom && Loopfirstnum <= qTo)
                                    {
                                        corrquestions = Loopfirstnum + ",";
                                        clst.Append(corrquestions);

                                    }
                                }
                                if (!string.IsNullOrEmpty(clst.ToString()))
                                {
                                    // Drops the trailing comma, so "3,12," becomes "3,12". If
                                    // nothing matched, corrquestions stays "" because it is only
                                    // assigned inside the matching branch.
                                    corrquestions = clst.ToString().Remove(clst.ToString().Length - 1, 1);
                                }
                                // Re-splitting the trimmed list gives the number of matches in
                                // this range; for "3,12" that is 2.
                                string[] correctval = corrquestions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                correctCount = correctval.Count();

                            }

                            if (cIncorrect > 0)
                            {
                                for (int i = 0; i < cIncorrect; i++)
                                {
                                    int Loopfirstnum = numsIncorrect[i];
                                    if (Loopfirstnum >= qFrom && Loopfirstnum <= qTo)
                                    {
                                        incorrquestions = Loopfirstnum + ",";
                                        ilst.Append(incorrquestions);

                                    }
                                }
                                if (!string.IsNullOrEmpty(ilst.ToString()))
                                {
                                    // Follows the same trim rule as the correct list: only a
                                    // non-empty builder is trimmed, otherwise the incorrect list
                                    // for this range stays "".
                                    incorrquestions = ilst.ToString().Remove(ilst.ToString().Length - 1, 1);
                                }

                                // Counts the incorrect answers in this range. This count is what
                                // the range's negative marking is multiplied by.
                                string[] incorrectval = incorrquestions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                incorrectCount = incorrectval.Count();
                            }
                            if (cSkipped > 0)
                            {
                                for (int i = 0; i < cSkipped; i++)
                                {
                                    int Loopfirstnum = numsSkipped[i];
                                    if (Loopfirstnum >= qFrom && Loopfirstnum <= qTo)
                                    {
                                        skipquestions = Loopfirstnum + ",";
                                        slst.Append(skipquestions);

                                    }
                                }
                                if (!string.IsNullOrEmpty(slst.ToString()))
                                {
                                    // Skipped questions are collected and stored the same way, but
                                    // they never enter the score.
                                    skipquestions = slst.ToString().Remove(slst.ToString().Length - 1, 1);
                                }

                                string[] skippedval = skipquestions.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                skippedCount = skippedval.Count();
                            }

                            // Score is the correct count times RightAnswer minus the incorrect
                            // count times WrongAnswer. Example: 2 correct at 4 and 1 incorrect at
                            // 1 gives 2*4 - 1*1 = 7.
                            double userscore = (correctCount * rCorrect) - (incorrectCount * rIncorrect);
                            // Writes one detail row per pattern range for this roll number, keyed
                            // by the range's SubjectId and carrying that range's comma-joined
                            // question lists and score.
                            edr.InsertDataTestRecordDetails(ctype, rollno, corrquestions, incorrquestions, skipquestions, userscore, TID);

                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure in pattern scoring is logged under its own tag and does not
                        // stop the remaining records or change the Accepted reply.
                        ExLog.InsertAPILog("PushExternalResultTB-Pattern", "IxriDor", ex.ToString(), "", "");
                    }
                }

                return HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("PushExternalResultTB", "IxriDor", ex.ToString(), "", "");
                return HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }
        /// <summary>
        /// Builds a DataTable from any list by reflection: one column per public instance property
        /// and one row per item, with values placed by property position.
        /// </summary>
        public System.Data.DataTable SToDataTable<T>(List<T> items)
        {
            var tb = new System.Data.DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var prop in props)
            {
                // Nullable<T> properties are unwrapped to T, since a DataColumn cannot be typed as
                // Nullable<>. Example: an int? property becomes an int column.
                var t = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                ? Nullable.GetUnderlyingType(prop.PropertyType)
                : prop.PropertyType;

                tb.Columns.Add(prop.Name, t);
            }
            foreach (var item in items)
            {
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    // Values are taken in the same property order used to create the columns,
                    // which keeps each value under its matching column.
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }
            return tb;
        }
        /// <summary>
        /// Builds the fixed-schema table used for the bulk copy in PushExternalResultTB. A record
        /// list with zero entries yields a table with all columns and no rows.
        /// </summary>
        public DataTable toTbl(IList<ExternalResult> records)
        {
            DataTable result = new DataTable();
            // Rows.Add below assigns values by position, so each column added here must stay in
            // the same order as its matching value in the argument list.
            result.Columns.Add((new DataColumn("TID", typeof(string))));
            result.Columns.Add((new DataColumn("Title", typeof(string))));
            result.Columns.Add((new DataColumn("Groups", typeof(string))));
            result.Columns.Add((new DataColumn("PSID", typeof(string))));
            result.Columns.Add((new DataColumn("UserName", typeof(string))));
            result.Columns.Add((new DataColumn("RollNo", typeof(string))));
            result.Columns.Add((new DataColumn("Email", typeof(string))));
            result.Columns.Add((new DataColumn("CenterCode", typeof(string))));
            result.Columns.Add((new DataColumn("StateCode", typeof(string))));
            result.Columns.Add((new DataColumn("Firstname", typeof(string))));
            result.Columns.Add((new DataColumn("Phone", typeof(string))));
            result.Columns.Add((new DataColumn("StartTime", typeof(DateTime))));
            result.Columns.Add((new DataColumn("EndTime", typeof(DateTime))));
            result.Columns.Add((new DataColumn("TimeTaken", typeof(string))));
            result.Columns.Add((new DataColumn("TotalQuestions", typeof(int))));
            result.Columns.Add((new DataColumn("TotalCorrectQuestions", typeof(int))));
            result.Columns.Add((new DataColumn("CorrectQuestions", typeof(string))));
            result.Columns.Add((new DataColumn("TotalIncorrectQuestions", typeof(string))));
            result.Columns.Add((new DataColumn("IncorrectQuestions", typeof(string))));
            result.Columns.Add((new DataColumn("TotalSkippedQuestions", typeof(string))));
            result.Columns.Add((new DataColumn("SkippedQuestions", typeof(string))));
            result.Columns.Add((new DataColumn("TotalScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("UserScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("Percentage", typeof(decimal))));
            result.Columns.Add((new DataColumn("Percentile", typeof(decimal))));
            result.Columns.Add((new DataColumn("Rank", typeof(int))));
            result.Columns.Add((new DataColumn("ReferenceRank", typeof(int))));
            result.Columns.Add((new DataColumn("PhysicsScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("ChemistryScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("BotanyScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("ZoologyScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("BiologyScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("MathematicsScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("SocialScienceScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("ScienceScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("MATScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("AchieversSectionScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("AstronomyScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("LogicalAndQuantitativeReasoningScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("EnglishLanguageScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("EverydayMathematicsScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("MathematicalReasoningScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("LogicalReasoningScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("AptitudeAndLogicalThinkingScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("GeneralKnowledgeScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("EnglishScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("LanguageComprehensiveTestScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("ScholasticAptitudeTestScore", typeof(decimal))));
            result.Columns.Add((new DataColumn("STTestTypeId", typeof(int))));
            result.Columns.Add((new DataColumn("STTestCodeNo", typeof(string))));
            result.Columns.Add((new DataColumn("STMasterName", typeof(string))));
            result.Columns.Add((new DataColumn("STCenterCode", typeof(string))));
            result.Columns.Add((new DataColumn("STExamDate", typeof(DateTime))));
            result.Columns.Add((new DataColumn("STTestRecId", typeof(long))));
            result.Columns.Add((new DataColumn("Source", typeof(string))));
            result.Columns.Add((new DataColumn("Lastname", typeof(string))));
            result.Columns.Add((new DataColumn("Tcountid", typeof(int))));
            result.Columns.Add((new DataColumn("BatchId", typeof(string))));
            for (int i = 0; i < records.Count(); i++)
            {
                // Each value is converted to its column's declared type on insert. For example,
                // StartTime and EndTime go into DateTime columns and BatchId carries the request
                // GUID set earlier.
                result.Rows.Add(records[i].TID,
                records[i].Title,
                records[i].Groups,
                records[i].PSID,
                records[i].UserName,
                records[i].RollNo,
                records[i].Email,
                records[i].CenterCode,
                records[i].StateCode,
                records[i].Firstname,
                records[i].Phone,
                records[i].StartTime,
                records[i].EndTime,
                records[i].TimeTaken,
                records[i].TotalQuestions,
                records[i].TotalCorrectQuestions,
                records[i].CorrectQuestions,
                records[i].TotalIncorrectQuestions,
                records[i].IncorrectQuestions,
                records[i].TotalSkippedQuestions,
                records[i].SkippedQuestions,
                records[i].TotalScore,
                records[i].UserScore,
                records[i].Percentage,
                records[i].Percentile,
                records[i].Rank,
                records[i].ReferenceRank,
                records[i].PhysicsScore,
                records[i].ChemistryScore,
                records[i].BotanyScore,
                records[i].ZoologyScore,
                records[i].BiologyScore,
                records[i].MathematicsScore,
                records[i].SocialScienceScore,
                records[i].ScienceScore,
                records[i].MATScore,
                records[i].AchieversSectionScore,
                records[i].AstronomyScore,
                records[i].LogicalAndQuantitativeReasoningScore,
                records[i].EnglishLanguageScore,
                records[i].EverydayMathematicsScore,
                records[i].MathematicalReasoningScore,
                records[i].LogicalReasoningScore,
                records[i].AptitudeAndLogicalThinkingScore,
                records[i].GeneralKnowledgeScore,
                records[i].EnglishScore,
                records[i].LanguageComprehensiveTestScore,
                records[i].ScholasticAptitudeTestScore,
                records[i].STTestTypeId,
                records[i].STTestCodeNo,
                records[i].STMasterName,
                records[i].STCenterCode,
                records[i].STExamDate,
                records[i].STTestRecId,
                records[i].Source,
                records[i].Lastname,
                records[i].Tcountid,
                records[i].BatchId
                );
            }
            // The returned table has one row per record, in list order.
            return result;

        }
        /// <summary>
        /// Looks up details for a TID (which may be a comma list) and roll number, then creates a
        /// master entry from the first returned row. Lookup failures return Failed without logging,
        /// while failures in the creation step are logged and still return Accepted.
        /// </summary>
        public string CreateMasterDetails(string TID, string RollNumber)
        {
            string status = "failed";
            string errorcaption = string.Empty;
            ExLog.InsertAPILog("CreateMasterDetails", "IxriDor", TID, "", "");
            // FromTID holds the first comma-separated part; for example, "101,102" gives "101".
            // The lookup below still receives the full TID string.
            string[] TIDspilit = TID.Split(',');
            string FromTID = string.Empty;
            if (TIDspilit.Length > 0)
            {
                FromTID = TIDspilit[0];
            }
            else
            {
                FromTID = TID;
            }
            try
            {
                ExternalResultDr edr = new ExternalResultDr();
                DataTable dt = edr.GetDetails(TID, RollNumber);
                // A lookup with zero rows skips master creation but still returns Accepted.
                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        // Only the first row is read, and any extra rows are ignored. A missing
                        // column name makes the indexer throw into the inner catch below.
                        string fromDate = dt.Rows[0]["FromDate"].ToString();
                        // The value from the Campus column is passed as CraeteMaster's second
                        // argument, in the position where CreateMasterDetailsV2 passes its campus
                        // parameter.
                        string toDate = dt.Rows[0]["Campus"].ToString();
                        string examType = dt.Rows[0]["ExamType"].ToString();
                        string term = dt.Rows[0]["term"].ToString();
                        string masterName = dt.Rows[0]["MasterName"].ToString();
                        string masterFrom = dt.Rows[0]["MasterFrom"].ToString();
                        string stream= dt.Rows[0]["stream"].ToString();
                        string erptype = dt.Rows[0]["erptype"].ToString();
                        string session = dt.Rows[0]["session"].ToString();
                        string Class = dt.Rows[0]["class"].ToString();
                        // The TID and roll number are passed through unchanged after the looked-up
                        // fields.
                        edr.CraeteMaster(fromDate, toDate, examType, term, masterName, masterFrom, stream, erptype, session, Class, TID, RollNumber);
                    }
                    catch (Exception ex)
                    {
                        // The logged entry records the TID together with the exception text, and
                        // the method then continues to return Accepted.
                        ExLog.InsertAPILog("CreateMasterDetails", "IxriDor", TID, ex.ToString(), "");
                    }
                }
                return HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }
        /// <summary>
        /// Creates a master entry directly from caller-supplied values, without a database lookup.
        /// An empty string stands in for the roll-number argument.
        /// </summary>
        public string CreateMasterDetailsV2(string fromDate, string campus, string examType, string term, string masterName, string masterFrom, string stream, string erptype, string session, string Class, string TID)
        {
            string status = "failed";
            string errorcaption = string.Empty;
            ExLog.InsertAPILog("CreateMasterDetailsV2", "IxriDor", TID, "", "");
            try
            {
                ExternalResultDr edr = new ExternalResultDr();
                try
                {
                    // Any exception from master creation is logged and swallowed, so this method
                    // reports Accepted whether or not the entry was created.
                    edr.CraeteMaster(fromDate, campus, examType, term, masterName, masterFrom, stream, erptype, session, Class, TID, "");
                }
                catch (Exception ex)
                {
                    ExLog.InsertAPILog("CreateMasterDetailsV2", "IxriDor", TID, ex.ToString(), "");
                }
                return HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");
            }
            catch (Exception ex)
            {
                return HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }
        
        /// <summary>
        /// Returns one of three plain strings: "Success", "Failed" or "No Data found". Exceptions
        /// are logged through the callback log rather than the API log.
        /// </summary>
        public string StoredDatafromTBtoExternalResult(string Nid, string AccessToken, string TimeSpan)
        {
            try
            {
                DataTable gettable = new DataTable();
                // GetResultTB, defined elsewhere in this partial class, supplies the rows for this
                // Nid and TimeSpan.
                gettable = GetResultTB(Nid, TimeSpan);

                string checkVal = string.Empty;
                if (gettable.Rows.Count > 0)
                {
                    ExternalResultDr callbackBL = new ExternalResultDr();
                    // Only the exact string "Success" from the insert counts as success; any other
                    // returned value, including null, is reported as "Failed".
                    checkVal = callbackBL.InsertExternalResultDataProcTb(gettable, Nid, TimeSpan);

                    if (checkVal == "Success")
                    {
                        return "Success";
                    }
                    return "Failed";
                }
                // An empty result returns "No Data found" without calling the insert, so callers
                // can tell "nothing to move" apart from a failure.
                return "No Data found";
            }
            catch (Exception ex)
            {
                ExternalResultDr _callbackDr = new ExternalResultDr();
                // The log entry records the Nid, TimeSpan, method name and exception text.
                _callbackDr.InsertCallTBResultAPIExLogs(Nid, TimeSpan, "StoredDatafromTBtoExternalResult", "", ex.ToString());
                return "Failed";
            }
        }
    }
}
