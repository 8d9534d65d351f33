-- Schema [Anthe]: the Performance, Score and Difficulty entities the cache sync reads (EXEC [Anthe].[USP_Get…DataForRedis]
-- @testRecId, @examStreamClass), from the results the vendors pushed for that test (tid). Each gives two result sets:
-- the students (RollNo), then their rows with RollNo first (the sync drops the first column before caching).
-- The result tables hold no class, so examStreamClass filters nothing.
create schema if not exists anthe;
create schema if not exists arms;

drop function if exists anthe.usp_getperformancedataforredis;
create function anthe.usp_getperformancedataforredis(testrecid text, examstreamclass text default '')
returns setof refcursor language plpgsql as $$
declare s refcursor; d refcursor;
begin
    open s for select distinct x.rollno as "RollNo" from arms.tbl_externalsubjectwisedata x where x.tid = $1 order by 1;
    return next s;
    open d for select x.rollno as "RollNo", x.subject as "Subject", x.marks as "Marks", x.maxmarks as "MaxMarks", x.rightanswer as "RightAnswer",
        x.wronganswer as "WrongAnswer", x.blankanswer as "BlankAnswer" from arms.tbl_externalsubjectwisedata x where x.tid = $1 order by x.rollno, x.id;
    return next d;
end $$;

drop function if exists anthe.usp_getscoredataforredis;
create function anthe.usp_getscoredataforredis(testrecid text, examstreamclass text default '')
returns setof refcursor language plpgsql as $$
declare s refcursor; d refcursor;
begin
    open s for select distinct x.rollno as "RollNo" from arms.tbl_externalresultmain x where x.tid = $1 order by 1;
    return next s;
    open d for select x.rollno as "RollNo", x.title as "Title", x.userscore || '/' || x.totalscore as "ScoreString", x.percentage as "Percentage"
        from arms.tbl_externalresultmain x where x.tid = $1 order by x.rollno, x.id;
    return next d;
end $$;

drop function if exists anthe.usp_getdifficultydataforredis;
create function anthe.usp_getdifficultydataforredis(testrecid text, examstreamclass text default '')
returns setof refcursor language plpgsql as $$
declare s refcursor; d refcursor;
begin
    open s for select distinct x.rollno as "RollNo" from arms.tbl_externaldifficultydata x where x.tid = $1 order by 1;
    return next s;
    open d for select x.rollno as "RollNo", x.subject as "Subject", x.typeofquestion as "TypeOfQuestion", x.totalnoofquestion as "TotalNoOfQuestion",
        x.maximum as "Maximum", x.yourscore as "YourScore" from arms.tbl_externaldifficultydata x where x.tid = $1 order by x.rollno, x.id;
    return next d;
end $$;
