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
