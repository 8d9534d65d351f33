/*
 * Stores, searches and deletes result data in Redis, opening a new RedisClient on the given host
 * for each call and disposing it before the method returns. The two bulk writers,
 * SyncResultInRedis and SaveDataInRedisV2, append values to Redis lists. They collect each written
 * key, with its prefix and test record id, into a DataTable that goes to _dr.AddRedisKeys_EXT once
 * after the loop. Failures go to _dr.InsertExternalRedisSyncAPILogs. The count, search and delete
 * methods then rethrow, while the write methods return false instead of throwing.
 */
using IxriDor.DataRepository.ExternalResult;
using IxriDor.Util;
using static IxriDor.ViewModel.ExternalResultModel;
using Newtonsoft.Json;
using ServiceStack.Redis;
using ServiceStack.Redis.Generic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace IxriDor.BussinessObject.ExternalResult
{
    public class RedisClassService
    {
        ExternalResultDr _dr = null;

        DataTable keys = null;

        private static string className = "RedisClassService.cs";

        /// <summary>
        /// Sets up the TestRecId, Prefix and RedisKey column layout, the same one the bulk writers
        /// build for their own per-call tables.
        /// </summary>
        public RedisClassService()
        {
            keys = new DataTable("Keys");


            keys.Columns.Add(new DataColumn("TestRecId", typeof(string)));
            keys.Columns.Add(new DataColumn("Prefix", typeof(string)));
            keys.Columns.Add(new DataColumn("RedisKey", typeof(string)));

            _dr = new ExternalResultDr();
        }

        /// <summary>
        /// Returns how many keys SearchKeys matches for pattern, so a pattern that matches nothing
        /// gives 0.
        /// </summary>
        public int GetRedisKeysCount(string host, string pattern)
        {
            int count = 0;
            try
            {
                using (var redisClient = new RedisClient(host))
                {
                    var s = redisClient.SearchKeys(pattern);
                    if (s.Count > 0)
                        count = s.Count;

                    return count;
                }
            }
            catch (Exception ex)
            {
                // Null or empty host and pattern are logged as empty text. The exception is
                // rethrown after logging, so callers still have to handle connection and search
                // failures.
                StringBuilder strError = new StringBuilder();
                strError.Append("host: ");
                strError.Append(string.IsNullOrEmpty(host) ? "" : host);
                strError.Append(";prefix: ");
                strError.Append(string.IsNullOrEmpty(pattern) ? "" : pattern);
                _dr.InsertExternalRedisSyncAPILogs("GetRedisKeysCount", strError.ToString(), ex.Message + ";" + ex.StackTrace, "");

                throw;
            }
        }

        /// <summary>
        /// Returns the keys matching Pattern with the Pattern text removed, for example Pattern
        /// "R_" and key "R_1001_2001/05/17" give "1001_2001/05/17". The removal is a literal text
        /// replace, not a glob match, and it removes every occurrence, not just a leading one.
        /// </summary>
        public List<string> GetKeysFromRedis(string host, string Pattern)
        {
            try
            {
                List<string> redisKeys = new List<string>();
                using (var redisClient = new RedisClient(host))
                {
                    string pattern = Pattern;
                    var keys = redisClient.SearchKeys(pattern);
                    // Edits the list returned by SearchKeys in place rather than copying it.
                    for (int i = 0; i < keys.Count; i++)
                        keys[i] = keys[i].Replace(Pattern, "");
                    redisKeys = keys;
                }
                return redisKeys;
            }
            catch (Exception ex)
            {
                StringBuilder strError = new StringBuilder();
                strError.Append("host: ");
                strError.Append(string.IsNullOrEmpty(host) ? "" : host);
                strError.Append(";prefix: ");
                strError.Append(string.IsNullOrEmpty(Pattern) ? "" : Pattern);
                _dr.InsertExternalRedisSyncAPILogs("GetKeysFromRedis", strError.ToString(), ex.Message + ";" + ex.StackTrace, "");

                throw;
            }
        }

        /// <summary>
        /// Appends one copy of each student to a Redis list keyed by prefix, roll number and date
        /// of birth, then records the written keys through _dr.AddRedisKeys_EXT. It returns true
        /// once the loop and that call finish, even if some students were skipped. It returns false
        /// only when connecting or recording the keys throws.
        /// </summary>
        public bool SyncResultInRedis(string host, List<StudentResultModel> ob, string KeyVal, string prefix, string testRecId)
        {
            bool result = false;


            DataTable keys = new DataTable("keys");
            keys.Columns.Add(new DataColumn("TestRecId", typeof(string)));
            keys.Columns.Add(new DataColumn("Prefix", typeof(string)));
            keys.Columns.Add(new DataColumn("RedisKey", typeof(string)));

            try
            {


                using (var redisClient = new RedisClient(host))
                {
                    var result_data = redisClient.As<StudentResultModel>();
                    IRedisTypedClient<string> redis = redisClient.As<string>();

                    DateTime examdt = System.DateTime.Now.Date;
                    string key = "";
                    string dt = "";

                    foreach (StudentResultModel data in ob)
                    {

                        try
                        {
                            // Parsing uses the current culture and formatting uses the invariant
                            // one, so the date part is always yyyy/MM/dd with literal slashes. For
                            // example, a DOB of "2001-05-17", prefix "R_" and rollno "1001" give
                            // key "R_1001_2001/05/17".
                            examdt = System.DateTime.Parse((data.DOB.ToString()));
                            dt = examdt.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);

                            key = prefix + data.rollno + "_" + dt;
                            // Adds to the list at key rather than replacing it, so syncing the
                            // same student twice leaves two entries. Null percentage fields are
                            // stored as empty strings.
                            result_data.Lists[key].Add(new StudentResultModel
                            {
                                Srno = data.Srno,
                                centername = data.centername,
                                stream = data.stream,
                                Centercode = data.Centercode,
                                rollno = data.rollno,
                                Name = data.Name,
                                Fname = data.Fname,
                                DOB = data.DOB,
                                Rank = data.Rank,
                                DisplayRemarks = data.DisplayRemarks,
                                regfee = data.regfee,
                                admfee = data.admfee,
                                tuitionfee = data.tuitionfee,
                                cashaward = data.cashaward,
                                CrsCode = data.CrsCode,
                                StateRank = data.StateRank,
                                PSID = data.PSID,
                                PreparationLevelText = data.PreparationLevelText,
                                TemplateDataHtml = data.TemplateDataHtml,
                                ClassroomService = data.ClassroomService,
                                Technology_Examination_Fee = data.Technology_Examination_Fee,
                                Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse = data.Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse,
                                Eligible_CashAward_OneYear_LongTerm_DigitalCourse = data.Eligible_CashAward_OneYear_LongTerm_DigitalCourse,
                                ClassStudying = data.ClassStudying,
                                ClassOpted = data.ClassOpted,
                                Status = data.Status,
                                OverallScorePercentage = string.IsNullOrEmpty(data.OverallScorePercentage) ? "" : data.OverallScorePercentage,
                                ScholarshipPercentage = string.IsNullOrEmpty(data.ScholarshipPercentage) ? "" : data.ScholarshipPercentage,

                            });

                            // The key row is added only after the Redis write succeeds, so
                            // students that fail do not reach the key table.
                            DataRow dr_add = keys.NewRow();

                            dr_add["Prefix"] = prefix;

                            dr_add["RedisKey"] = key;
                            dr_add["TestRecId"] = testRecId;

                            keys.Rows.Add(dr_add);
                        }
                        catch (Exception ex)
                        {
                            // A bad DOB or a failed write is logged and skipped, and the loop
                            // continues with the next student.
                            result = false;
                            _dr.InsertExternalRedisSyncAPILogs("SyncResultInRedis", "", ex.Message + ";" + ex.StackTrace, "");

                            continue;
                        }
                    }

                    // Runs once per call, even when ob is empty, in which case an empty table is
                    // passed and the method returns true.
                    _dr.AddRedisKeys_EXT(keys);
                    result = true;
                }

            }
            catch (Exception ex)
            {
                // Logs without host or key context and does not rethrow, so the caller only sees a
                // false result.
                _dr.InsertExternalRedisSyncAPILogs("SyncResultInRedis", "", ex.Message + ";" + ex.StackTrace, "");

            }
            return result;
        }

        /// <summary>
        /// Appends a single string to the list at key, without recording the key anywhere. Returns
        /// false after logging host, data and key if the write throws.
        /// </summary>
        public bool SaveDataInRedis(string host, string data, string key)
        {
            bool result = false;
            try
            {
                using (var redisClient = new RedisClient(host))
                {
                    IRedisTypedClient<string> redis = redisClient.As<string>();
                    redis.Lists[key].Add(data);
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                StringBuilder strError = new StringBuilder();
                strError.Append("host: ");
                strError.Append(string.IsNullOrEmpty(host) ? "" : host);
                strError.Append(";data: ");
                strError.Append(string.IsNullOrEmpty(data) ? "" : data);
                strError.Append(";key: ");
                strError.Append(string.IsNullOrEmpty(key) ? "" : key);
                _dr.InsertExternalRedisSyncAPILogs("SaveDataInRedis", strError.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return result;
            }
        }

        /// <summary>
        /// Treats key as a search pattern, so every matching key is removed. For example,
        /// "R_1001_*" would remove all date entries for that roll number. Returns the number of
        /// matches found before removal.
        /// </summary>
        public int DeleteKeyFromRedis(string host, string key)
        {
            int countKeys = 0;
            try
            {
                using (var redisClient = new RedisClient(host))
                {
                    var k = redisClient.SearchKeys(key);
                    if (k.Count > 0)
                        countKeys = k.Count;

                    redisClient.RemoveAll(k);
                    return countKeys;
                }
            }
            catch (Exception ex)
            {
                StringBuilder strError = new StringBuilder();
                strError.Append("host: ");
                strError.Append(string.IsNullOrEmpty(host) ? "" : host);
                strError.Append(";key: ");
                strError.Append(string.IsNullOrEmpty(key) ? "" : key);
                _dr.InsertExternalRedisSyncAPILogs("SaveDataInRedis", strError.ToString(), ex.Message + ";" + ex.StackTrace, "");

                throw;
            }
        }

        /// <summary>
        /// Each dictionary entry appends its value to the list named by its key and adds one row to
        /// the key table. Dictionary keys are distinct, so each key gets one row. If a write throws
        /// partway through, the earlier appends stay in Redis but no keys are recorded. The whole
        /// dictionary is then logged as JSON and false is returned.
        /// </summary>
        public bool SaveDataInRedisV2(string host, Dictionary<string, string> keyValData, string prefix, string testrecid)
        {
            bool result = false;

            DataTable keys = new DataTable("keys");
            keys.Columns.Add(new DataColumn("TestRecId", typeof(string)));
            keys.Columns.Add(new DataColumn("Prefix", typeof(string)));
            keys.Columns.Add(new DataColumn("RedisKey", typeof(string)));
            try
            {
                using (var redisClient = new RedisClient(host))
                {
                    IRedisTypedClient<string> redis = redisClient.As<string>();
                    foreach (KeyValuePair<string, string> kv in keyValData)
                    {
                        redis.Lists[kv.Key].Add(kv.Value);

                        DataRow dr_add = keys.NewRow();

                        dr_add["Prefix"] = prefix;

                        dr_add["RedisKey"] = kv.Key;
                        dr_add["TestRecId"] = testrecid;

                        keys.Rows.Add(dr_add);
                    }

                    _dr.AddRedisKeys_EXT(keys);
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                _dr.InsertExternalRedisSyncAPILogs("SaveDataInRedis", JsonConvert.SerializeObject(keyValData), ex.Message + ";" + ex.StackTrace, "");
                return result;
            }
        }

        /// <summary>
        /// Removes exactly the listed keys, with no pattern search. On failure it logs the key list
        /// as JSON and rethrows.
        /// </summary>
        public int DeleteKeyFromRedisV2(string host, List<string> keys)
        {
            int countKeys = 0;
            try
            {
                using (var redisClient = new RedisClient(host))
                {
                    redisClient.RemoveAll(keys);
                }
            }
            catch (Exception ex)
            {
                _dr.InsertExternalRedisSyncAPILogs("DeleteDataFromRedis", JsonConvert.SerializeObject(keys), ex.Message + ";" + ex.StackTrace, "");

                throw;
            }
            return 0;
        }
    }
}
