/*
 * Defines the shapes that external exam results and related requests take when they are read from
 * or written to JSON. Each shape is a type nested inside ExternalResultModel, so callers name it
 * as ExternalResultModel.X. None of the types has logic: each holds only public fields or
 * properties over private fields, and Newtonsoft JsonProperty attributes map members whose JSON
 * keys contain spaces, dashes or tildes. TBResult holds most values as text, while ExternalResult
 * holds the same kinds of values as typed dates, integers and decimals, and these types do no
 * conversion between the two. Other groups cover queue insert and delete messages, a registration
 * request and response, key/data/token payloads, Redis-named wrappers, a token response, and
 * per-subject and per-difficulty marks.
 */
using System;
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// ExternalResultModel has no members of its own. It only groups the nested types, so code
    /// outside it writes ExternalResultModel.ExternalResult and so on, and another outer class
    /// could reuse the same nested names without a clash.
    /// </summary>
    public class ExternalResultModel
    {
        /// <summary>
        /// Wrapper whose single field lets a JSON object of the form {"Result": [...]} deserialize
        /// as one object. Json.NET reads public fields, so no properties are needed. When the key
        /// is absent, Result stays null rather than becoming an empty list, so code that loops over
        /// it has to check for null first.
        /// </summary>
        public class ExternalResultList
        {
            public List<ExternalResult> Result;
        }

        /// <summary>
        /// Typed view of one candidate's result, with DateTime timestamps, int? counts and decimal?
        /// scores. The nullable members stay null when no value is supplied, so "not given" can be
        /// told apart from zero. StartTime and EndTime are not nullable: an absent value leaves
        /// DateTime.MinValue, and a JSON null makes deserialization throw.
        /// </summary>
        public class ExternalResult
        {
            public string TID;
            public string Title;
            public string Groups;
            public string PSID;
            public string UserName;
            public string RollNo;
            public string Email;
            public string CenterCode;
            public string StateCode;
            public string Firstname;
            public string Phone;
            public DateTime StartTime;
            public DateTime EndTime;
            /// <summary>
            /// TimeTaken stays text even though StartTime and EndTime are typed. Nothing here keeps
            /// it consistent with EndTime minus StartTime.
            /// </summary>
            public string TimeTaken;
            public int? TotalQuestions;
            /// <summary>
            /// The total correct count is int?, but the incorrect and skipped totals below are
            /// strings. Code that compares or sums them has to parse the string totals first and
            /// deal with a failed parse itself.
            /// </summary>
            public int? TotalCorrectQuestions;
            /// <summary>
            /// CorrectQuestions, IncorrectQuestions and SkippedQuestions are single strings. Any
            /// list of question identifiers they carry is packed into text, with whatever separator
            /// the producer chose.
            /// </summary>
            public string CorrectQuestions;
            public string TotalIncorrectQuestions;
            public string IncorrectQuestions;
            public string TotalSkippedQuestions;
            public string SkippedQuestions;
            /// <summary>
            /// Scores use decimal? so a value such as 72.5 stays exact, unlike double. None of
            /// these members is derived from another here, so Percentage is whatever was stored and
            /// is not UserScore divided by TotalScore recomputed.
            /// </summary>
            public decimal? TotalScore;
            public decimal? UserScore;
            public decimal? Percentage;
            public decimal? Percentile;
            /// <summary>
            /// Rank and ReferenceRank are independent int? values. Each is null when the payload
            /// supplies none, so a sort on rank has to decide where nulls go.
            /// </summary>
            public int? Rank;
            public int? ReferenceRank;
            /// <summary>
            /// Each subject score is separate and nullable, so a test covering only a few subjects
            /// leaves the rest null. In C#, adding a null decimal? to a value yields null, so a
            /// total over these members must skip the nulls or it becomes null.
            /// </summary>
            public decimal? PhysicsScore;
            public decimal? ChemistryScore;
            public decimal? BotanyScore;
            public decimal? ZoologyScore;
            public decimal? BiologyScore;
            public decimal? MathematicsScore;
            public decimal? SocialScienceScore;
            public decimal? ScienceScore;
            public decimal? MATScore;
            public decimal? AchieversSectionScore;
            public decimal? AstronomyScore;
            public decimal? LogicalAndQuantitativeReasoningScore;
            public decimal? EnglishLanguageScore;
            public decimal? EverydayMathematicsScore;
            public decimal? MathematicalReasoningScore;
            public decimal? LogicalReasoningScore;
            public decimal? AptitudeAndLogicalThinkingScore;
            public decimal? GeneralKnowledgeScore;
            public decimal? EnglishScore;
            public decimal? LanguageComprehensiveTestScore;
            public decimal? ScholasticAptitudeTestScore;
            /// <summary>
            /// The ST-prefixed members are all nullable, so records without them carry null rather
            /// than 0 or DateTime.MinValue. STTestRecId is long?, so identifiers beyond the int
            /// range still fit.
            /// </summary>
            public int? STTestTypeId;
            public string STTestCodeNo;
            public string STMasterName;
            public string STCenterCode;
            public DateTime? STExamDate;
            public long? STTestRecId;
            /// <summary>
            /// Source, Lastname, Tcountid and BatchId are free text, and this class enforces no
            /// format on any of them.
            /// </summary>
            public string Source;
            public string Lastname;
            public string Tcountid;
            public string BatchId;
        }

        /// <summary>
        /// Holds one scoring rule for the questions FromQuestion through ToQuestion, with
        /// RightAnswer and WrongAnswer as marks. Nothing here checks that FromQuestion is at most
        /// ToQuestion, or that ranges under one PatternId don't overlap. Order is a plain int, and
        /// sorting by it is up to the caller. Every member is non-nullable, so absent JSON keys
        /// read as 0.
        /// </summary>
        public class PatternDetailsModel
        {
            public int PatternDetalId;
            public int PatternId;
            public int FromQuestion;
            public int ToQuestion;
            public int QuestionTypeId;
            /// <summary>
            /// RightAnswer and WrongAnswer are double, so fractional marks such as 0.25 fit. Their
            /// sign is not checked, so a value like -1 is stored exactly as given.
            /// </summary>
            public double RightAnswer;
            public double WrongAnswer;
            public int SubjectId;
            public int Order;
        }

        /// <summary>
        /// Mirrors a result record mostly as text: times, counts and subject scores are strings, so
        /// payload values are accepted as written. JsonProperty maps keys containing spaces and
        /// dashes, such as "Total Questions" or "Physics - Score", onto C# names, and members
        /// without an attribute bind by their own name. The typed exceptions are TotalScore (int),
        /// the ST-prefixed group, Percentage, Percentile, Rank, ReferenceRank and SyncTime.
        /// </summary>
        public class TBResult
        {
            /// <summary>
            /// The backing fields are private and carry no attributes, so Json.NET serializes only
            /// the public properties, and names such as T_ID never appear in JSON.
            /// </summary>
            private string T_ID;

            /// <summary>
            /// The JSON key is "ID", not "TID". A payload {"ID":"42"} sets TID to "42", and
            /// serializing writes "ID" back out.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ID")]
            public string TID { get => T_ID; set => T_ID = value; }
            private string title;
            public string Title { get => title; set => title = value; }
            private string groups;
            public string Groups { get => groups; set => groups = value; }
            private string uname;
            /// <summary>
            /// The key contains a space, so only the attribute can bind it. A key written
            /// "UserName", without the space, does not reach this property.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("User Name")]
            public string UserName { get => uname; set => uname = value; }
            private string pid;
            public string PSID { get => pid; set => pid = value; }
            private string roll;
            /// <summary>
            /// ROllNo has no attribute, so it binds by its own letters. Json.NET deserialization
            /// falls back to a case-insensitive match, so a key "RollNo" also reaches it, while
            /// serializing writes "ROllNo" exactly as spelled.
            /// </summary>
            public string ROllNo { get => roll; set => roll = value; }
            private string email;
            public string Email { get => email; set => email = value; }
            private string code;
            [Newtonsoft.Json.JsonProperty("Center Code")]
            public string CenterCode { get => code; set => code = value; }
            private string state;
            [Newtonsoft.Json.JsonProperty("State Code")]
            public string StateCode { get => state; set => state = value; }
            private string fname;
            public string Firstname { get => fname; set => fname = value; }
            private string ph;
            public string Phone { get => ph; set => ph = value; }
            /// <summary>
            /// Start and end times are kept as the raw payload strings. No parsing, time-zone
            /// handling or format check happens when they are read.
            /// </summary>
            private string Stime;
            [Newtonsoft.Json.JsonProperty("Start Time")]
            public string StartTime { get => Stime; set => Stime = value; }
            private string Etime;
            [Newtonsoft.Json.JsonProperty("End Time")]
            public string EndTime { get => Etime; set => Etime = value; }
            private string Ttaken;
            [Newtonsoft.Json.JsonProperty("Time Taken")]
            public string TimeTaken { get => Ttaken; set => Ttaken = value; }
            /// <summary>
            /// These counts are strings here, although ExternalResult types them as int?. A value
            /// such as "50" must be parsed before any arithmetic, and an empty or non-numeric
            /// string fails that parse.
            /// </summary>
            private string tques;
            [Newtonsoft.Json.JsonProperty("Total Questions")]
            public string TotalQuestions { get => tques; set => tques = value; }
            private string tcorr;
            [Newtonsoft.Json.JsonProperty("Total Correct Questions")]
            public string TotalCorrectQuestions { get => tcorr; set => tcorr = value; }
            private string correct;
            [Newtonsoft.Json.JsonProperty("Correct Questions")]
            public string CorrectQuestions { get => correct; set => correct = value; }
            private string tincorr;
            [Newtonsoft.Json.JsonProperty("Total Incorrect Questions")]
            public string TotalIncorrectQuestions { get => tincorr; set => tincorr = value; }
            private string incorr;
            [Newtonsoft.Json.JsonProperty("Incorrect Questions")]
            public string IncorrectQuestions { get => incorr; set => incorr = value; }
            private string tskip;
            [Newtonsoft.Json.JsonProperty("Total Skipped Questions")]
            public string TotalSkippedQuestions { get => tskip; set => tskip = value; }
            private string skip;
            [Newtonsoft.Json.JsonProperty("Skipped Questions")]
            public string SkippedQuestions { get => skip; set => skip = value; }
            /// <summary>
            /// The four "- Evaluation Skipped" keys are separate from the plain correct and
            /// incorrect keys. Both sets bind independently, so a payload may fill one set, both or
            /// neither.
            /// </summary>
            private string tecorrect;
            [Newtonsoft.Json.JsonProperty("Total Correct Questions - Evaluation Skipped")]
            public string TotalCorrectQuestionsEvaluationSkipped { get => tecorrect; set => tecorrect = value; }
            private string ecorrect;
            [Newtonsoft.Json.JsonProperty("Correct Questions - Evaluation Skipped")]
            public string CorrectQuestionsEvaluationSkipped { get => ecorrect; set => ecorrect = value; }
            private string teincorrect;
            [Newtonsoft.Json.JsonProperty("Total Incorrect Questions - Evaluation Skipped")]
            public string TotalIncorrectQuestionsEvaluationSkipped { get => teincorrect; set => teincorrect = value; }
            private string eincorrect;
            [Newtonsoft.Json.JsonProperty("Incorrect Questions - Evaluation Skipped")]
            public string IncorrectQuestionsEvaluationSkipped { get => eincorrect; set => eincorrect = value; }
            /// <summary>
            /// TotalScore is the only non-nullable number in this class. An absent key leaves 0,
            /// and an explicit JSON null makes deserialization throw, whereas the string members
            /// beside it simply stay null.
            /// </summary>
            private int tscore;
            [Newtonsoft.Json.JsonProperty("Total Score")]
            public int TotalScore { get => tscore; set => tscore = value; }
            /// <summary>
            /// UserScore is text while TotalScore is int. Parsing UserScore to decimal before
            /// dividing keeps a result such as 120/180 = 0.666... from being truncated, since C#
            /// int division would give 0.
            /// </summary>
            private string userscore;
            [Newtonsoft.Json.JsonProperty("User Score")]
            public string UserScore { get => userscore; set => userscore = value; }
            /// <summary>
            /// Every subject key has the form "Subject - Score", with spaces around the dash. A
            /// payload key "Physics-Score" without the spaces leaves PhysicsScore null.
            /// </summary>
            private string phyScore;
            [Newtonsoft.Json.JsonProperty("Physics - Score")]
            public string PhysicsScore { get => phyScore; set => phyScore = value; }
            private string chemScore;
            [Newtonsoft.Json.JsonProperty("Chemistry - Score")]
            public string ChemistryScore { get => chemScore; set => chemScore = value; }
            private string mathsScore;
            [Newtonsoft.Json.JsonProperty("Mathematics - Score")]
            public string MathematicsScore { get => mathsScore; set => mathsScore = value; }
            private string botanyScore;
            [Newtonsoft.Json.JsonProperty("Botany - Score")]
            public string BotanyScore { get => botanyScore; set => botanyScore = value; }
            private string zooScore;
            [Newtonsoft.Json.JsonProperty("Zoology - Score")]
            public string ZoologyScore { get => zooScore; set => zooScore = value; }
            private string bioScore;
            [Newtonsoft.Json.JsonProperty("Biology - Score")]
            public string BiologyScore { get => bioScore; set => bioScore = value; }
            private string ssScore;
            [Newtonsoft.Json.JsonProperty("SocialScience - Score")]
            public string SocialScienceScore { get => ssScore; set => ssScore = value; }
            private string scienceScore;
            [Newtonsoft.Json.JsonProperty("Science - Score")]
            public string ScienceScore { get => scienceScore; set => scienceScore = value; }
            private string matScore;
            [Newtonsoft.Json.JsonProperty("MAT - Score")]
            public string MATScore { get => matScore; set => matScore = value; }
            private string achieversSectionScore;
            [Newtonsoft.Json.JsonProperty("AchieversSection - Score")]
            public string AchieversSectionScore { get => achieversSectionScore; set => achieversSectionScore = value; }
            private string astronomyScore;
            [Newtonsoft.Json.JsonProperty("Astronomy - Score")]
            public string AstronomyScore { get => astronomyScore; set => astronomyScore = value; }
            private string logicalAndQuantitativeReasoningScore;
            [Newtonsoft.Json.JsonProperty("LogicalAndQuantitativeReasoning - Score")]
            public string LogicalAndQuantitativeReasoningScore { get => logicalAndQuantitativeReasoningScore; set => logicalAndQuantitativeReasoningScore = value; }
            private string englishLanguageScore;
            [Newtonsoft.Json.JsonProperty("EnglishLanguage - Score")]
            public string EnglishLanguageScore { get => englishLanguageScore; set => englishLanguageScore = value; }
            private string everydayMathematicsScore;
            [Newtonsoft.Json.JsonProperty("EverydayMathematics - Score")]
            public string EverydayMathematicsScore { get => everydayMathematicsScore; set => everydayMathematicsScore = value; }
            private string mathematicalReasoningScore;
            [Newtonsoft.Json.JsonProperty("MathematicalReasoning - Score")]
            public string MathematicalReasoningScore { get => mathematicalReasoningScore; set => mathematicalReasoningScore = value; }
            private string logicalReasoningScore;
            /// <summary>
            /// Newtonsoft matches property names case-insensitively but not by prefix, so this
            /// score stays null unless the payload key "LogicalReasoning - Score" is matched exactly.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("LogicalReasoning - Score")]
            public string LogicalReasoningScore { get => logicalReasoningScore; set => logicalReasoningScore = value; }
            private string aptitudeAndLogicalThinkingScore;
            [Newtonsoft.Json.JsonProperty("AptitudeAndLogicalThinking - Score")]
            public string AptitudeAndLogicalThinkingScore { get => aptitudeAndLogicalThinkingScore; set => aptitudeAndLogicalThinkingScore = value; }
            private string generalKnowledgeScore;
            [Newtonsoft.Json.JsonProperty("GeneralKnowledge - Score")]
            public string GeneralKnowledgeScore { get => generalKnowledgeScore; set => generalKnowledgeScore = value; }
            private string englishScore;
            [Newtonsoft.Json.JsonProperty("English - Score")]
            public string EnglishScore { get => englishScore; set => englishScore = value; }
            private string languageComprehensiveTestScore;
            [Newtonsoft.Json.JsonProperty("LanguageComprehensiveTest - Score")]
            public string LanguageComprehensiveTestScore { get => languageComprehensiveTestScore; set => languageComprehensiveTestScore = value; }
            private string scholasticAptitudeTestScore;
            [Newtonsoft.Json.JsonProperty("ScholasticAptitudeTest - Score")]
            public string ScholasticAptitudeTestScore { get => scholasticAptitudeTestScore; set => scholasticAptitudeTestScore = value; }
            /// <summary>
            /// The members from here on have no attribute, so they bind by property name, and
            /// unlike the text scores above they are typed. STExamDate takes any date form Json.NET
            /// can read, and a string it cannot read as a date makes deserialization fail.
            /// </summary>
            private int? sttesttypeid;
            public int? STTestTypeId { get => sttesttypeid; set => sttesttypeid = value; }
            private string sttestcodeno;
            public string STTestCodeNo { get => sttestcodeno; set => sttestcodeno = value; }
            private string stmastername;
            public string STMasterName { get => stmastername; set => stmastername = value; }
            private string stcentercode;
            public string STCenterCode { get => stcentercode; set => stcentercode = value; }
            private DateTime? stexamdate;
            public DateTime? STExamDate { get => stexamdate; set => stexamdate = value; }
            private long? sttestrecid;
            public long? STTestRecId { get => sttestrecid; set => sttestrecid = value; }
            private string source;
            public string Source { get => source; set => source = value; }
            private string lastname;
            public string Lastname { get => lastname; set => lastname = value; }
            private string tcountid;
            public string Tcountid { get => tcountid; set => tcountid = value; }
            /// <summary>
            /// Percentage and Percentile are decimal? here while the scores are strings, so a value
            /// like 97.35 keeps exact digits without being parsed.
            /// </summary>
            private decimal? percentage;
            public decimal? Percentage { get => percentage; set => percentage = value; }
            private decimal? percentile;
            public decimal? Percentile { get => percentile; set => percentile = value; }
            private int? rank;
            public int? Rank { get => rank; set => rank = value; }
            private int? referenceRank;
            public int? ReferenceRank { get => referenceRank; set => referenceRank = value; }
            /// <summary>
            /// SyncTime is a long? read from the key "Sync Time". This class states no unit for it,
            /// so treat it as an opaque number when comparing.
            /// </summary>
            private long? syncdatetime;
            [Newtonsoft.Json.JsonProperty("Sync Time")]
            public long? SyncTime { get => syncdatetime; set => syncdatetime = value; }
        }

        /// <summary>
        /// Raw result carried inside ExternalSQSInsertDataModel.Data. It holds identity fields,
        /// start and end times as DateTime, and AttemptedQuestionsSequence as one string. DOB and
        /// ExamDate are strings, so their format is whatever the sender wrote. There are no
        /// attributes, so the field names are the JSON keys.
        /// </summary>
        public class PushRawExternalResultModel
        {
            public string ExamUniqueID;
            public string Title;
            public string Groups;
            public string UserName;
            public string PSID;
            public string RollNo;
            public string Email;
            /// <summary>
            /// FirstName and Fname differ in more than letter case, so each binds to its own key
            /// and neither fills the other.
            /// </summary>
            public string FirstName;
            public string LastName;
            /// <summary>
            /// These times are non-nullable DateTime values. A missing key leaves DateTime.MinValue
            /// and a JSON null throws, so a sender has to supply both times.
            /// </summary>
            public DateTime StartTime;
            public DateTime EndTime;
            public string TimeTaken;
            public string ExamNameType;
            public string AttemptedQuestionsSequence;
            public string DOB;
            public string Fname;
            public string ExamDate;
        }

       

        /// <summary>
        /// Student-level result row with identity fields, ranks, fee and award text, and a
        /// TemplateDataHtml string. Srno, Rank and StateRank are not nullable, so absent values
        /// read as 0 and can't be told apart from a real 0. The properties have no attributes, so
        /// their mixed-case spellings, such as rollno, Centercode and Name, are exactly what
        /// serialization writes.
        /// </summary>
        public class StudentResultModel
        {
            /// <summary>
            /// Srno and Rank are double rather than integer, so Json.NET writes a value of 12 as
            /// 12.0, and a reader expecting an integer token must accept that form.
            /// </summary>
            private double srno;
            public double Srno { get => srno; set => srno = value; }
            private string aa_centername;
            public string centername { get => aa_centername; set => aa_centername = value; }
            private string aa_stream;
            public string stream { get => aa_stream; set => aa_stream = value; }
            private string aa_Centercode;
            public string Centercode { get => aa_Centercode; set => aa_Centercode = value; }
            private string aa_rollno;
            public string rollno { get => aa_rollno; set => aa_rollno = value; }
            private string aa_Name;
            public string Name { get => aa_Name; set => aa_Name = value; }
            private string aa_Fname;
            public string Fname { get => aa_Fname; set => aa_Fname = value; }
            /// <summary>
            /// DOB is non-nullable, so an absent date reads as DateTime.MinValue and a JSON null
            /// makes deserialization throw.
            /// </summary>
            private DateTime aa_DOB;
            public DateTime DOB { get => aa_DOB; set => aa_DOB = value; }
            private double aa_Rank;
            public double Rank { get => aa_Rank; set => aa_Rank = value; }
            private string aa_DisplayRemarks;
            public string DisplayRemarks { get => aa_DisplayRemarks; set => aa_DisplayRemarks = value; }
            private string aa_regfee;
            public string regfee { get => aa_regfee; set => aa_regfee = value; }
            private string aa_admfee;
            public string admfee { get => aa_admfee; set => aa_admfee = value; }
            private string aa_tuitionfee;
            public string tuitionfee { get => aa_tuitionfee; set => aa_tuitionfee = value; }
            private string aa_cashaward;
            public string cashaward { get => aa_cashaward; set => aa_cashaward = value; }
            private string aa_CrsCode;
            public string CrsCode { get => aa_CrsCode; set => aa_CrsCode = value; }
            /// <summary>
            /// StateRank is int while Rank is double, so comparing the two needs a conversion. An
            /// absent StateRank reads as 0.
            /// </summary>
            private int aa_StateRank;
            public int StateRank { get => aa_StateRank; set => aa_StateRank = value; }
            private string aa_PSID;
            public string PSID { get => aa_PSID; set => aa_PSID = value; }
            /// <summary>
            /// TemplateDataHtml holds markup as one plain string. It is serialized like any other
            /// text, with its quotes escaped in JSON and restored on reading.
            /// </summary>
            private string aa_TemplateDataHtml;
            public string TemplateDataHtml { get => aa_TemplateDataHtml; set => aa_TemplateDataHtml = value; }

            private string aa_PreparationLevelText;
            public string PreparationLevelText { get => aa_PreparationLevelText; set => aa_PreparationLevelText = value; }

            private string aa_Technology_Examination_Fee;
            public string Technology_Examination_Fee { get => aa_Technology_Examination_Fee; set => aa_Technology_Examination_Fee = value; }

            private string aa_Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse;
            public string Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse { get => aa_Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse; set => aa_Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse = value; }

            private string aa_Eligible_CashAward_OneYear_LongTerm_DigitalCourse;
            public string Eligible_CashAward_OneYear_LongTerm_DigitalCourse { get => aa_Eligible_CashAward_OneYear_LongTerm_DigitalCourse; set => aa_Eligible_CashAward_OneYear_LongTerm_DigitalCourse = value; }

            private string aa_Status;
            public string Status { get => aa_Status; set => aa_Status = value; }

            private string aa_ClassStudying;
            public string ClassStudying { get => aa_ClassStudying; set => aa_ClassStudying = value; }

            private string aa_ClassOpted;
            public string ClassOpted { get => aa_ClassOpted; set => aa_ClassOpted = value; }

            private string aa_ClassroomService;
            public string ClassroomService { get => aa_ClassroomService; set => aa_ClassroomService = value; }

            /// <summary>
            /// OverallScorePercentage and ScholarshipPercentage are text, not numbers. A value such
            /// as "85.5" is kept as given and must be parsed by whatever reads it.
            /// </summary>
            private string aa_OverallScorePercentage;
            public string OverallScorePercentage { get => aa_OverallScorePercentage; set => aa_OverallScorePercentage = value; }


            private string aa_ScholarshipPercentage;
            public string ScholarshipPercentage { get => aa_ScholarshipPercentage; set => aa_ScholarshipPercentage = value; }
        }

        /// <summary>
        /// Batch envelope serialized under the property names accessToken, json_data, keyVal,
        /// testRecId and prefix. The private field AccessToken differs from the property
        /// accessToken only by case, and since only public members are serialized, just accessToken
        /// appears in JSON. With default settings an unset json_data is written as null, not as an
        /// empty array.
        /// </summary>
        public class ExternalResultSyncJson
        {
            private string AccessToken;
            public string accessToken { get => AccessToken; set => AccessToken = value; }
            /// <summary>
            /// The property is declared before its backing field itemdata. C# member order doesn't
            /// matter, so both refer to the same list.
            /// </summary>
            public List<StudentResultModel> json_data { get => itemdata; set => itemdata = value; }
            private List<StudentResultModel> itemdata;
            private string keyValue;
            public string keyVal { get => keyValue; set => keyValue = value; }
            private string testrecid;
            public string testRecId { get => testrecid; set => testrecid = value; }
            /// <summary>
            /// The field RedisPrefix is exposed as prefix, so the JSON key is "prefix" and not the
            /// field name.
            /// </summary>
            private string RedisPrefix;
            public string prefix { get => RedisPrefix; set => RedisPrefix = value; }
        }

        /// <summary>
        /// Pairs a message group identifier with one PushRawExternalResultModel. Data holds a
        /// reference to that model, so changing the model after assigning it also changes what this
        /// object carries.
        /// </summary>
        public class ExternalSQSInsertDataModel
        {
            private string aa_MessageGroupId;
            public string MessageGroupId { get => aa_MessageGroupId; set => aa_MessageGroupId = value; }
            private PushRawExternalResultModel aa_Data;
            public PushRawExternalResultModel Data { get => aa_Data; set => aa_Data = value; }
        }

        /// <summary>
        /// Holds the ReceiptHandle and MessageId of a received message. Both are kept as opaque
        /// text with no format check.
        /// </summary>
        public class ExternalSQSDeleteDataModel
        {
            private string aa_ReceiptHandle;
            public string ReceiptHandle { get => aa_ReceiptHandle; set => aa_ReceiptHandle = value; }
            private string aa_MessageId;
            public string MessageId { get => aa_MessageId; set => aa_MessageId = value; }
        }

        /// <summary>
        /// Lookup request holding a roll number and an exam date, both as text. The date is not
        /// parsed here, so its format has to match what the receiving side expects.
        /// </summary>
        public class ExamRegistrationRequestModel
        {
            private string aa_Rollno;
            private string aa_Examdate;
            public string Rollno { get => aa_Rollno; set => aa_Rollno = value; }
            public string Examdate { get => aa_Examdate; set => aa_Examdate = value; }
        }

        /// <summary>
        /// Registration response whose property names are the JSON keys themselves, __c suffixes
        /// included, since no attributes rename them. The nested attributes property holds a type
        /// and url. All other values are strings, so EVTELIO_Birth_Date__c and
        /// EVTELIO_Date_of_Exam__c stay unparsed text.
        /// </summary>
        public class ExamRegistrationResponseModel
        {
            private Attributes aa_Attributes;
            public Attributes attributes { get => aa_Attributes; set => aa_Attributes = value; }
            private string aa_EVTELIO_Branch_Code__c;
            public string EVTELIO_Branch_Code__c { get => aa_EVTELIO_Branch_Code__c; set => aa_EVTELIO_Branch_Code__c = value; }

            private string aa_EVTELIO_Roll_No__c;
            public string EVTELIO_Roll_No__c { get => aa_EVTELIO_Roll_No__c; set => aa_EVTELIO_Roll_No__c = value; }

            private string aa_NAME;
            public string NAME { get => aa_NAME; set => aa_NAME = value; }

            private string aa_EVTELIO_Initial_Fathers_Name__c;
            public string EVTELIO_Initial_Fathers_Name__c { get => aa_EVTELIO_Initial_Fathers_Name__c; set => aa_EVTELIO_Initial_Fathers_Name__c = value; }

            private string aa_EVTELIO_Birth_Date__c;
            public string EVTELIO_Birth_Date__c { get => aa_EVTELIO_Birth_Date__c; set => aa_EVTELIO_Birth_Date__c = value; }

            private string aa_EVTELIO_Address1__c;
            public string EVTELIO_Address1__c { get => aa_EVTELIO_Address1__c; set => aa_EVTELIO_Address1__c = value; }

            private string aa_EVTELIO_City__c;
            public string EVTELIO_City__c { get => aa_EVTELIO_City__c; set => aa_EVTELIO_City__c = value; }

            private string aa_EVTELIO_Primary_mobile_number__c;
            public string EVTELIO_Primary_mobile_number__c { get => aa_EVTELIO_Primary_mobile_number__c; set => aa_EVTELIO_Primary_mobile_number__c = value; }

            private string aa_EVTELIO_Email__c;
            public string EVTELIO_Email__c { get => aa_EVTELIO_Email__c; set => aa_EVTELIO_Email__c = value; }

            private string aa_EVTELIO_Exam_Center__c;
            public string EVTELIO_Exam_Center__c { get => aa_EVTELIO_Exam_Center__c; set => aa_EVTELIO_Exam_Center__c = value; }

            private string aa_EVTELIO_Class_studying__c;
            public string EVTELIO_Class_studying__c { get => aa_EVTELIO_Class_studying__c; set => aa_EVTELIO_Class_studying__c = value; }

            private string aa_EVTELIO_State_Code__c;
            public string EVTELIO_State_Code__c { get => aa_EVTELIO_State_Code__c; set => aa_EVTELIO_State_Code__c = value; }

            private string aa_EVTELIO_PSID__c;
            public string EVTELIO_PSID__c { get => aa_EVTELIO_PSID__c; set => aa_EVTELIO_PSID__c = value; }

            private string aa_EVTELIO_Stream__c;
            public string EVTELIO_Stream__c { get => aa_EVTELIO_Stream__c; set => aa_EVTELIO_Stream__c = value; }

            private string aa_EVTELIO_Date_of_Exam__c;
            public string EVTELIO_Date_of_Exam__c { get => aa_EVTELIO_Date_of_Exam__c; set => aa_EVTELIO_Date_of_Exam__c = value; }

            private string aa_EVTELIO_Term__c;
            public string EVTELIO_Term__c { get => aa_EVTELIO_Term__c; set => aa_EVTELIO_Term__c = value; }

            private string aa_Id;
            public string Id { get => aa_Id; set => aa_Id = value; }

        }

        /// <summary>
        /// Holds the type and url of the returned record, both as text. The url is not checked or
        /// resolved here.
        /// </summary>
        public class Attributes
        {
            private string aa_type;
            public string type { get => aa_type; set => aa_type = value; }

            private string aa_url;
            public string url { get => aa_url; set => aa_url = value; }
        }

        /// <summary>
        /// Wraps a list under the key "PerformanceData". The private field name perfomanceList
        /// never reaches JSON, and the list stays null until set.
        /// </summary>
        public class ExternalPerformanceDataSyncModel
        {
            private List<ExternalPerformanceDataModel> perfomanceList;
            public List<ExternalPerformanceDataModel> PerformanceData { get => perfomanceList; set => perfomanceList = value; }

        }

        /// <summary>
        /// Triple of key, data and AccessToken. data is a single string, so any structured content
        /// must be serialized to text before it is set and parsed again after reading.
        /// ExternalTestDataModel and ExternalDifficultyDataModel have the same three members but
        /// are distinct types, so one can't be assigned to another without copying the values.
        /// </summary>
        public class ExternalPerformanceDataModel
        {
            private string aa_key;
            public string key { get => aa_key; set => aa_key = value; }
            private string aa_data;
            public string data { get => aa_data; set => aa_data = value; }
            private string aa_AccessToken;
            public string AccessToken { get => aa_AccessToken; set => aa_AccessToken = value; }
        }

        /// <summary>
        /// Has the same three members as ExternalPerformanceDataModel but is a separate type, so
        /// changing one shape leaves the others unchanged.
        /// </summary>
        public class ExternalTestDataModel
        {
            private string aa_key;
            public string key { get => aa_key; set => aa_key = value; }
            private string aa_data;
            public string data { get => aa_data; set => aa_data = value; }
            private string aa_AccessToken;
            public string AccessToken { get => aa_AccessToken; set => aa_AccessToken = value; }
        }

        /// <summary>
        /// Third type with the key/data/AccessToken shape. Its JSON looks identical to the other
        /// two, so a receiver can't tell them apart from the payload alone.
        /// </summary>
        public class ExternalDifficultyDataModel
        {
            private string aa_key;
            public string key { get => aa_key; set => aa_key = value; }
            private string aa_data;
            public string data { get => aa_data; set => aa_data = value; }
            private string aa_AccessToken;
            public string AccessToken { get => aa_AccessToken; set => aa_AccessToken = value; }
        }

        /// <summary>
        /// Records a method name together with the request and response text, all three as free
        /// text with no length or format limit.
        /// </summary>
        public class ExternalRedisExceptionModel
        {
            private string aa_MethodName;
            public string MethodName { get => aa_MethodName; set => aa_MethodName = value; }

            private string aa_Request;
            public string Request { get => aa_Request; set => aa_Request = value; }

            private string aa_Response;
            public string Response { get => aa_Response; set => aa_Response = value; }
        }

        /// <summary>
        /// Single-flag response. A missing isSuccess key leaves false, so an empty JSON object
        /// reads as failure.
        /// </summary>
        public class RedisResponseModel
        {
            private bool aa_isSuccess;
            public bool isSuccess { get => aa_isSuccess; set => aa_isSuccess = value; }
        }

        /// <summary>
        /// Adds a key to the success flag. isSuccess defaults to false when absent, and key stays
        /// null.
        /// </summary>
        public class RedisResultResponseModel
        {
            private bool aa_isSuccess;
            public bool isSuccess { get => aa_isSuccess; set => aa_isSuccess = value; }
            private string aa_key;
            public string key { get => aa_key; set => aa_key = value; }
        }

        /// <summary>
        /// Wrapper whose only property name, SyncResultDataAllRest_JsonResult, is the JSON key
        /// around the inner result. A response without that key leaves it null, so code must check
        /// it before reading isSuccess.
        /// </summary>
        public class RedisResultReponseMainModel
        {
            private RedisResultResponseModel aa_SyncResultDataAllRest_JsonResult;
            public RedisResultResponseModel SyncResultDataAllRest_JsonResult { get => aa_SyncResultDataAllRest_JsonResult; set => aa_SyncResultDataAllRest_JsonResult = value; }
        }

        /// <summary>
        /// Request holding accessToken, pattern, testRecId, prefix and a TestRecIdKeys list. Each
        /// is set on its own, and TestRecIdKeys stays null until assigned.
        /// </summary>
        public class RedisKeyCountTestRecIdRequestModel
        {
            private string aa_accessToken;
            public string accessToken { get => aa_accessToken; set => aa_accessToken = value; }

            private string aa_pattern;
            public string pattern { get => aa_pattern; set => aa_pattern = value; }

            private string aa_testRecId;
            public string testRecId { get => aa_testRecId; set => aa_testRecId = value; }

            private string aa_prefix;
            public string prefix { get => aa_prefix; set => aa_prefix = value; }

            private List<string> testRecIdKeys;
            public List<string> TestRecIdKeys { get => testRecIdKeys; set => testRecIdKeys = value; }
        }

        /// <summary>
        /// userTestId is long and testId is int. A testId above 2147483647 makes Json.NET
        /// deserialization fail with an overflow instead of wrapping.
        /// </summary>
        public class UserIdTestId
        {
            public long userTestId { get; set; }
            public int testId { get; set; }
        }

        /// <summary>
        /// Token response fields use snake_case so the property names match the keys directly.
        /// expires_in is a string, so a numeric 3600 arrives as "3600" and must be parsed before it
        /// is added to a time.
        /// </summary>
        public class ResultWebAPIAuthModel
        {
            public string token_type { get; set; }
            public string expires_in { get; set; }
            public string access_token { get; set; }
            public string refresh_token { get; set; }
        }

        /// <summary>
        /// Same pair as UserIdTestId but both are strings, so a value such as 9000000000 passes
        /// through as "9000000000" with no range limit. Moving between the two types needs parsing
        /// one way and ToString the other.
        /// </summary>
        public class FetchPushResultFromWebToScoreToolModel
        {
            public string usertestid { get; set; }
            public string testid { get; set; }
        }

        /// <summary>
        /// Error body holding timestamp, status, error, message and path. status is a non-nullable
        /// int, so a body without it reads 0, and one with a JSON null fails to deserialize.
        /// </summary>
        public class PushRawResultWebExceptionModel
        {
            public string timestamp { get; set; }
            public int status { get; set; }
            public string error { get; set; }
            public string message { get; set; }
            public string path { get; set; }
        }

        /// <summary>
        /// Main result payload in which TID is read and written as "TestId" and AttData as
        /// "attemptedQuestionsSequence", while the other fields use their own names. The numeric
        /// members are non-nullable, so absent values read as 0, and IsRecalculate reads false when
        /// absent. SubjectMarks and lodWiseMarks are null, not empty, when their keys are missing.
        /// </summary>
        public class ExternalResultModelMain
        {
            [Newtonsoft.Json.JsonProperty("TestId")]
            public string TID;
            public string Title;
            public string RollNo;
            public DateTime StartTime;
            public DateTime EndTime;
            public string TimeTaken;
            public int TotalQuestions;
            /// <summary>
            /// TotalScore, UserScore and Percentage are doubles, which can't hold most decimal
            /// fractions exactly. For example, 0.1 + 0.2 gives 0.30000000000000004, so equality
            /// checks on these should allow a tolerance.
            /// </summary>
            public double TotalScore;
            public double UserScore;
            public double Percentage;
            public string Source;
            [Newtonsoft.Json.JsonProperty("attemptedQuestionsSequence")]
            public string AttData;
            public string ExamDate;
            public string ExamName;
            public bool IsRecalculate;
            public List<ExternalResultSubjectMarksModel> SubjectMarks;
            public List<ExternalResultDifficultyAnalysisModel> lodWiseMarks;
        }

        /// <summary>
        /// Marks for one subject. RightAnswer, WrongAnswer and BlankAnswer are strings here, even
        /// though PatternDetailsModel keeps similarly named values as double.
        /// </summary>
        public class ExternalResultSubjectMarksModel
        {
            public string Subject;
            public double Marks;
            /// <summary>
            /// MaxMarks is read and written under the key "totalMarks", so a payload key "MaxMarks"
            /// does not bind to it.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "totalMarks")]
            public double MaxMarks;
            public string RightAnswer;
            public string WrongAnswer;
            public string BlankAnswer;
            /// <summary>
            /// QIDS uses the key "questionIds" and holds all the identifiers as one string, packed
            /// with whatever separator the sender used.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "questionIds")]
            public string QIDS;
        }

        /// <summary>
        /// Breakdown by question type, giving counts, the maximum, and the candidate's, average and
        /// highest scores. This type doesn't relate these values, so YourScore being at most
        /// Maximum is not enforced.
        /// </summary>
        public class ExternalResultDifficultyAnalysisModel
        {
            public string TypeOfQuestion;
            public int TotalNoOfQuestion;
            public int Maximum;
            public double YourScore;
            public double Average;
            public double Highest;
            public string Subject;
            public string SetName;
            /// <summary>
            /// This class also maps QIDS to "questionIds", so both marks types produce the same key
            /// for their identifier text.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(PropertyName = "questionIds")]
            public string QIDS;
        }

        /// <summary>
        /// Record whose JSON keys contain "~", which C# identifiers can't include. Each
        /// JsonProperty maps such a key onto a name with "_" in its place; for example,
        /// "mx_Custom_2~mx_CustomObject_9" binds to mx_Custom_2_mx_CustomObject_9.
        /// ProspectActivityId, ProspectId and mx_EVTELIO_PS_ID have no attribute and bind by their
        /// own names.
        /// </summary>
        public class ERDataModel
        {

            private string prospactivityid;
            public string ProspectActivityId { get => prospactivityid; set => prospactivityid = value; }
            private string prospectid;
            public string ProspectId { get => prospectid; set => prospectid = value; }

            /// <summary>
            /// mx_EVTELIO_PS_ID is backed by aaespspid. With no attribute, the property name itself
            /// is the JSON key.
            /// </summary>
            private string aaespspid;
            public string mx_EVTELIO_PS_ID { get => aaespspid; set => aaespspid = value; }

            private string a_mx_Customobj_4;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_4")]
            public string mx_Custom_1_mx_CustomObject_4 { get => a_mx_Customobj_4; set => a_mx_Customobj_4 = value; }

            private string a_mx_Customobj_7;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_7")]
            public string mx_Custom_1_mx_CustomObject_7 { get => a_mx_Customobj_7; set => a_mx_Customobj_7 = value; }

            private string a_mx_Customobj_8;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_8")]
            public string mx_Custom_1_mx_CustomObject_8 { get => a_mx_Customobj_8; set => a_mx_Customobj_8 = value; }

            private string a_mx_Customobj_9;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_9")]
            public string mx_Custom_1_mx_CustomObject_9 { get => a_mx_Customobj_9; set => a_mx_Customobj_9 = value; }

            private string a_mx_Customobj_19;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_19")]
            public string mx_Custom_1_mx_CustomObject_19 { get => a_mx_Customobj_19; set => a_mx_Customobj_19 = value; }

            private string a_mx_Customobj_25;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_25")]
            public string mx_Custom_1_mx_CustomObject_25 { get => a_mx_Customobj_25; set => a_mx_Customobj_25 = value; }

            private string a_mx_Customobj_27;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_1~mx_CustomObject_27")]
            public string mx_Custom_1_mx_CustomObject_27 { get => a_mx_Customobj_27; set => a_mx_Customobj_27 = value; }

            /// <summary>
            /// The "b" suffix on a_mx_Customobj_9b, a_mx_Customobj_8b and a_mx_Customobj_24b keeps
            /// these backing fields apart from the same-numbered fields used by another mx_Custom
            /// group. Pointing two properties at one field would make them share a single value.
            /// </summary>
            private string a_mx_Customobj_9b;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_2~mx_CustomObject_9")]
            public string mx_Custom_2_mx_CustomObject_9 { get => a_mx_Customobj_9b; set => a_mx_Customobj_9b = value; }

            private string a_mx_Customobj_26;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_2~mx_CustomObject_26")]
            public string mx_Custom_2_mx_CustomObject_26 { get => a_mx_Customobj_26; set => a_mx_Customobj_26 = value; }

            private string a_mx_Customobj_8b;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_3~mx_CustomObject_8")]
            public string mx_Custom_3_mx_CustomObject_8 { get => a_mx_Customobj_8b; set => a_mx_Customobj_8b = value; }

            private string a_mx_Customobj_17;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_3~mx_CustomObject_17")]
            public string mx_Custom_3_mx_CustomObject_17 { get => a_mx_Customobj_17; set => a_mx_Customobj_17 = value; }

            private string a_mx_Customobj_24;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_3~mx_CustomObject_24")]
            public string mx_Custom_3_mx_CustomObject_24 { get => a_mx_Customobj_24; set => a_mx_Customobj_24 = value; }

            private string a_mx_Customobj_23;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_5~mx_CustomObject_23")]
            public string mx_Custom_5_mx_CustomObject_23 { get => a_mx_Customobj_23; set => a_mx_Customobj_23 = value; }

            private string a_mx_Customobj_24b;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_5~mx_CustomObject_24")]
            public string mx_Custom_5_mx_CustomObject_24 { get => a_mx_Customobj_24b; set => a_mx_Customobj_24b = value; }

            private string a_mx_Customobj_2;
            [Newtonsoft.Json.JsonProperty(PropertyName = "mx_Custom_6~mx_CustomObject_2")]
            public string mx_Custom_6_mx_CustomObject_2 { get => a_mx_Customobj_2; set => a_mx_Customobj_2 = value; }
        }
    }
}
