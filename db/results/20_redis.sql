-- Schema [Anthe]: the result cache (Redis) keys the result jobs record, the result data they cache, and
-- [ARMS] sync logs (PostgreSQL dialect; procedure = function of the same name, @Param = parameter).
create schema if not exists anthe;
create schema if not exists arms;

-- Every Redis key written for a test and prefix ([Anthe].[USP_Push_TestRecIdRedisKey] takes the table-valued
-- @Data (TestRecId, Prefix, RedisKey), handed over by the SQL Server stand-in as a JSON array of rows).
create table if not exists anthe.tbl_antheresultrediskeys (
    id bigserial primary key, testrecid varchar(100), prefix varchar(50), rediskey varchar(500),
    created_on timestamp not null default localtimestamp);
drop function if exists anthe.usp_push_testrecidrediskey;
create function anthe.usp_push_testrecidrediskey(data jsonb)
returns void language plpgsql as $$
begin
    insert into anthe.tbl_antheresultrediskeys (testrecid, prefix, rediskey) select e->>0, e->>1, e->>2 from jsonb_array_elements($1) e;
end $$;
drop function if exists anthe.getkeyforredischeck;
create function anthe.getkeyforredischeck(testrecid text, prefix text)
returns table ("DBKey" varchar) language plpgsql as $$
begin
    return query select k.rediskey from anthe.tbl_antheresultrediskeys k where k.testrecid = $1 and lower(k.prefix) = lower($2) order by k.id;
end $$;
drop function if exists anthe.deletekeysfromdbafterredisdelete;
create function anthe.deletekeysfromdbafterredisdelete(testrecid text, prefix text)
returns void language plpgsql as $$
begin
    delete from anthe.tbl_antheresultrediskeys k where k.testrecid = $1 and lower(k.prefix) = lower($2);
end $$;

-- Failures of the cache sync ([ARMS].[InsertExternalRedisSyncAPILogs]).
create table if not exists arms.tbl_externalredissyncapilogs (
    id bigserial primary key, method varchar(200), request text, response text, query text,
    created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalredissyncapilogs;
create function arms.insertexternalredissyncapilogs(method text default null, request text default null, response text default null, query text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externalredissyncapilogs (method, request, response, query) values ($1, $2, $3, $4);
end $$;

-- A test's published results, the "Result" entity the cache sync reads ([Anthe].[USP_GetResultDataForRedis]
-- 'testRecId','examStreamClass'; an empty class gives every class).
create table if not exists anthe.tbl_antheresult (
    testrecid varchar(100), srno int, centername varchar(200), stream varchar(50), centercode varchar(50), rollno varchar(50),
    name varchar(200), fname varchar(200), dob date, rank numeric(18, 2), displayremarks varchar(500), regfee varchar(50),
    admfee varchar(50), tuitionfee varchar(50), cashaward varchar(50), crscode varchar(50), staterank int, psid varchar(50),
    templatedatahtml text, preparationleveltext varchar(500), technology_examination_fee varchar(50),
    eligible_cashaward_twotheefouryear_classroomcourse varchar(50), eligible_cashaward_oneyear_longterm_digitalcourse varchar(50),
    classstudying varchar(50), classopted varchar(50), status varchar(50), overallscorepercentage varchar(50),
    scholarshippercentage varchar(50));
drop function if exists anthe.usp_getresultdataforredis;
create function anthe.usp_getresultdataforredis(testrecid text, examstreamclass text default '')
returns setof anthe.tbl_antheresult language plpgsql as $$
begin
    return query select * from anthe.tbl_antheresult r where r.testrecid = $1 and (coalesce($2, '') = '' or r.classstudying = $2) order by r.srno;
end $$;
