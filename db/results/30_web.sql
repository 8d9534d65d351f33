-- Schema [ARMS]: the results website's exam roster and its web API login, and the result jobs' exception log
-- (PostgreSQL dialect; procedure = function of the same name, @Param = parameter).
create schema if not exists arms;

-- Roll number / user test id / test id of each attempt on an exam date ([ARMS].[InsertExamDataFromWebsite]
-- takes the table-valued @dt (RollNumber, UserTestId, TestId, ExamDate) as a JSON array of rows); a roll
-- number already listed for the test is updated.
create table if not exists arms.tbl_examdatafromwebsite (
    rollnumber varchar(50), usertestid bigint, testid int, examdate date, created_on timestamp not null default localtimestamp,
    updated_on timestamp, primary key (rollnumber, testid));
drop function if exists arms.insertexamdatafromwebsite;
create function arms.insertexamdatafromwebsite(dt jsonb)
returns text language plpgsql as $$
declare n int;
begin
    insert into arms.tbl_examdatafromwebsite as w (rollnumber, usertestid, testid, examdate)
    select e->>0, (e->>1)::bigint, (e->>2)::int, (e->>3)::date from jsonb_array_elements($1) e
    on conflict (rollnumber, testid) do update set usertestid = excluded.usertestid, examdate = excluded.examdate, updated_on = localtimestamp;
    get diagnostics n = row_count;
    return 'success: ' || n || ' records';
end $$;

-- Tokens of the results web API ([ARMS].[InsertResultWebAPIAccessToken]); [ARMS].[GetResultWebAPIAccessToken]
-- gives the latest one still valid.
create table if not exists arms.tbl_resultwebapiaccesstoken (
    id bigserial primary key, apitype varchar(100), tokentype varchar(50), tokenexpiresin int, accesstoken varchar(500),
    refreshtoken varchar(500), request text, response text, created_on timestamp not null default localtimestamp);
drop function if exists arms.insertresultwebapiaccesstoken;
create function arms.insertresultwebapiaccesstoken(apitype text, tokentype text, tokenexpiresin int, accesstoken text,
    refreshtoken text default null, request text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_resultwebapiaccesstoken (apitype, tokentype, tokenexpiresin, accesstoken, refreshtoken, request, response)
    values ($1, $2, $3, $4, $5, $6, $7);
end $$;
drop function if exists arms.getresultwebapiaccesstoken;
create function arms.getresultwebapiaccesstoken(apitype text)
returns text language plpgsql as $$
begin
    return (select t.accesstoken from arms.tbl_resultwebapiaccesstoken t where t.apitype = $1
            and t.created_on + make_interval(secs => coalesce(t.tokenexpiresin, 0)) > localtimestamp order by t.id desc limit 1);
end $$;

-- Failures of the result jobs ([ARMS].[InsertIxriDorExternalResultExLogs]).
create table if not exists arms.tbl_ixridorexternalresultexlogs (
    id bigserial primary key, apitype varchar(200), request text, response text, query text, created_on timestamp not null default localtimestamp);
drop function if exists arms.insertixridorexternalresultexlogs;
create function arms.insertixridorexternalresultexlogs(apitype text, request text default null, response text default null, query text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_ixridorexternalresultexlogs (apitype, request, response, query) values ($1, $2, $3, $4);
end $$;
