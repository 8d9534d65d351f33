-- Schema [ARMS]: results pushed in bulk by the test vendor (PushExternalResultTB) and their per-section
-- scoring (PostgreSQL dialect; procedure = function of the same name, @Param = parameter).
create schema if not exists arms;

-- ARMS.ExternalResults, loaded by SqlBulkCopy (columns by name, which it matches case-sensitively); [ARMS].[USP_ProcessExternalResult] marks a
-- batch's row of a roll number processed.
create table if not exists arms.externalresults (
    id bigserial primary key, "TID" text, "Title" text, "Groups" text, "PSID" text, "UserName" text, "RollNo" text, "Email" text, "CenterCode" text,
    "StateCode" text, "Firstname" text, "Phone" text, "StartTime" timestamp, "EndTime" timestamp, "TimeTaken" text, "TotalQuestions"
    int, "TotalCorrectQuestions" int, "CorrectQuestions" text, "TotalIncorrectQuestions" text, "IncorrectQuestions" text,
    "TotalSkippedQuestions" text, "SkippedQuestions" text, "TotalScore" numeric(18,2), "UserScore" numeric(18,2), "Percentage"
    numeric(18,2), "Percentile" numeric(18,2), "Rank" int, "ReferenceRank" int, "PhysicsScore" numeric(18,2), "ChemistryScore"
    numeric(18,2), "BotanyScore" numeric(18,2), "ZoologyScore" numeric(18,2), "BiologyScore" numeric(18,2), "MathematicsScore"
    numeric(18,2), "SocialScienceScore" numeric(18,2), "ScienceScore" numeric(18,2), "MATScore" numeric(18,2),
    "AchieversSectionScore" numeric(18,2), "AstronomyScore" numeric(18,2), "LogicalAndQuantitativeReasoningScore" numeric(18,2),
    "EnglishLanguageScore" numeric(18,2), "EverydayMathematicsScore" numeric(18,2), "MathematicalReasoningScore" numeric(18,2),
    "LogicalReasoningScore" numeric(18,2), "AptitudeAndLogicalThinkingScore" numeric(18,2), "GeneralKnowledgeScore" numeric(18,2),
    "EnglishScore" numeric(18,2), "LanguageComprehensiveTestScore" numeric(18,2), "ScholasticAptitudeTestScore" numeric(18,2),
    "STTestTypeId" int, "STTestCodeNo" text, "STMasterName" text, "STCenterCode" text, "STExamDate" timestamp, "STTestRecId" bigint,
    "Source" text, "Lastname" text, "Tcountid" int, "BatchId" text, processed_on timestamp);
drop function if exists arms.usp_processexternalresult;
create function arms.usp_processexternalresult(tid text, rollno text, batchid text)
returns void language plpgsql as $$
begin
    update arms.externalresults r set processed_on = localtimestamp where r."TID" = $1 and r."RollNo" = $2 and r."BatchId" = $3;
end $$;

-- The sections of a test's pattern: question range, subject and marks per right / wrong answer.
create table if not exists arms.tbl_externaltestpattern (
    tid varchar(100), patternid int, fromquestion int, toquestion int, subjectid int, "order" int, rightanswer numeric(8,2), wronganswer numeric(8,2));
drop function if exists arms.usp_getpatterndetailsext;
create function arms.usp_getpatterndetailsext(tid text)
returns table ("PatternId" int, "FromQuestion" int, "ToQuestion" int, "SubjectId" int, "Order" int, "RightAnswer" numeric, "WrongAnswer" numeric)
language plpgsql as $$
begin
    return query select p.patternid, p.fromquestion, p.toquestion, p.subjectid, p."order", p.rightanswer, p.wronganswer
        from arms.tbl_externaltestpattern p where p.tid = $1 order by p."order";
end $$;

-- One row per roll number and section: the questions right, wrong and blank, and the marks.
create table if not exists arms.tbl_testrecorddetails (
    id bigserial primary key, tid varchar(100), rollno varchar(50), subjectid int, rightanswer text, wronganswer text, blankanswer text,
    marks numeric(18,2), created_on timestamp not null default localtimestamp);
drop function if exists arms.usp_insertdatatestrecorddetails;
create function arms.usp_insertdatatestrecorddetails(subjectid int, rollno text, rightanswer text, wronganswer text, blankanswer text, marks numeric, tid text)
returns void language plpgsql as $$
begin
    insert into arms.tbl_testrecorddetails (tid, rollno, subjectid, rightanswer, wronganswer, blankanswer, marks) values ($7, $2, $1, $3, $4, $5, $6);
end $$;


-- Results pulled from the test vendor's quiz report ([ARMS].[InsertExternalResultTB_Bulk] takes the table-valued @dt,
-- the columns of ARMS.ExternalResults in order and then the vendor's sync time, as a JSON array of rows).
drop function if exists arms.insertexternalresulttb_bulk;
create function arms.insertexternalresulttb_bulk(dt jsonb)
returns void language plpgsql as $$
begin
    insert into arms.externalresults ("TID", "Title", "Groups", "PSID", "UserName", "RollNo", "Email", "CenterCode", "StateCode", "Firstname", "Phone",
        "StartTime", "EndTime", "TimeTaken", "TotalQuestions", "TotalCorrectQuestions", "CorrectQuestions",
        "TotalIncorrectQuestions", "IncorrectQuestions", "TotalSkippedQuestions", "SkippedQuestions", "TotalScore", "UserScore",
        "Percentage", "Percentile", "Rank", "ReferenceRank", "PhysicsScore", "ChemistryScore", "BotanyScore", "ZoologyScore",
        "BiologyScore", "MathematicsScore", "SocialScienceScore", "ScienceScore", "MATScore", "AchieversSectionScore",
        "AstronomyScore", "LogicalAndQuantitativeReasoningScore", "EnglishLanguageScore", "EverydayMathematicsScore",
        "MathematicalReasoningScore", "LogicalReasoningScore", "AptitudeAndLogicalThinkingScore", "GeneralKnowledgeScore",
        "EnglishScore", "LanguageComprehensiveTestScore", "ScholasticAptitudeTestScore", "STTestTypeId", "STTestCodeNo",
        "STMasterName", "STCenterCode", "STExamDate", "STTestRecId", "Source", "Lastname", "Tcountid", "BatchId")
    select e->>0, e->>1, e->>2, e->>3, e->>4, e->>5, e->>6, e->>7, e->>8, e->>9, e->>10, nullif(e->>11, '')::timestamp,
        nullif(e->>12, '')::timestamp, e->>13, nullif(e->>14, '')::int, nullif(e->>15, '')::int, e->>16, e->>17, e->>18, e->>19,
        e->>20, nullif(e->>21, '')::numeric(18,2), nullif(e->>22, '')::numeric(18,2), nullif(e->>23, '')::numeric(18,2),
        nullif(e->>24, '')::numeric(18,2), nullif(e->>25, '')::int, nullif(e->>26, '')::int, nullif(e->>27, '')::numeric(18,2),
        nullif(e->>28, '')::numeric(18,2), nullif(e->>29, '')::numeric(18,2), nullif(e->>30, '')::numeric(18,2), nullif(e->>31,
        '')::numeric(18,2), nullif(e->>32, '')::numeric(18,2), nullif(e->>33, '')::numeric(18,2), nullif(e->>34,
        '')::numeric(18,2), nullif(e->>35, '')::numeric(18,2), nullif(e->>36, '')::numeric(18,2), nullif(e->>37,
        '')::numeric(18,2), nullif(e->>38, '')::numeric(18,2), nullif(e->>39, '')::numeric(18,2), nullif(e->>40,
        '')::numeric(18,2), nullif(e->>41, '')::numeric(18,2), nullif(e->>42, '')::numeric(18,2), nullif(e->>43,
        '')::numeric(18,2), nullif(e->>44, '')::numeric(18,2), nullif(e->>45, '')::numeric(18,2), nullif(e->>46,
        '')::numeric(18,2), nullif(e->>47, '')::numeric(18,2), nullif(e->>48, '')::int, e->>49, e->>50, e->>51, nullif(e->>52,
        '')::timestamp, nullif(e->>53, '')::bigint, e->>54, e->>55, nullif(e->>56, '')::int, e->>57
    from jsonb_array_elements($1) e;
end $$;

-- The quiz-report calls and their failures ([ARMS].[InsertTBResultAPIExceptionLogs], [ARMS].[InsertTBResultAPITransactionLogs]).
create table if not exists arms.tbl_tbresultapilogs (
    id bigserial primary key, kind varchar(20), nid varchar(100), timespan varchar(50), methodname varchar(200), request text,
    response text, created_on timestamp not null default localtimestamp);
drop function if exists arms.inserttbresultapiexceptionlogs;
create function arms.inserttbresultapiexceptionlogs(nid text, timespan text, methodname text, request text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_tbresultapilogs (kind, nid, timespan, methodname, request, response) values ('exception', $1, $2, $3, $4, $5);
end $$;
drop function if exists arms.inserttbresultapitransactionlogs;
create function arms.inserttbresultapitransactionlogs(nid text, timespan text, methodname text, request text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_tbresultapilogs (kind, nid, timespan, methodname, request, response) values ('transaction', $1, $2, $3, $4, $5);
end $$;
