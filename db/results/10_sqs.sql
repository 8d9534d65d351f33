-- Schema [ARMS]: the result queue (AWS SQS) settings and logs, and the raw results the queue and the
-- vendors hand in (PostgreSQL dialect; procedure = function of the same name, @Param = parameter).
create schema if not exists arms;

-- The queues the result jobs use ([ARMS].[GetAWSSQSCredentialsForExternalResult]); the latest row of a
-- type/subtype is the one in force.
create table if not exists arms.tbl_awssqsqueue (
    id serial primary key, queuetype varchar(100), subqueuetype varchar(100), accesskey varchar(200),
    secretkey varchar(200), awsqueueendpoint varchar(500), queuename varchar(200), isactive boolean not null default true);
drop function if exists arms.getawssqscredentialsforexternalresult;
create function arms.getawssqscredentialsforexternalresult(queuetype text, subqueuetype text)
returns table ("AccessKey" varchar, "SecretKey" varchar, "AWSQueueEndPoint" varchar, "QueueName" varchar) language plpgsql as $$
begin
    return query select q.accesskey, q.secretkey, q.awsqueueendpoint, q.queuename from arms.tbl_awssqsqueue q
        where q.isactive and q.queuetype = $1 and q.subqueuetype = $2 order by q.id desc;
end $$;

-- One row per queue call (fetch, insert, delete, attributes).
create table if not exists arms.tbl_externalresultsqslogs (
    id bigserial primary key, inittime timestamp, endtime timestamp, messagecount int, requestjson text,
    queueaction varchar(100), created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalresultsqslogs;
create function arms.insertexternalresultsqslogs(inittime timestamp, endtime timestamp, messagecount int,
    requestjson text default null, queueaction text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externalresultsqslogs (inittime, endtime, messagecount, requestjson, queueaction) values ($1, $2, $3, $4, $5);
end $$;

-- One row per received message, with what became of it.
create table if not exists arms.tbl_externalresultsqsmessages (
    id bigserial primary key, attributes text, body text, md5ofbody text, md5ofmessageattributes text,
    messageattributes text, messageid varchar(200), receipthandle text, requestid varchar(200), contentlength int,
    httpstatuscode varchar(50), isprocessed boolean, isdelete boolean, deletestatus varchar(200), remarks varchar(500),
    created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalresultsqsrequestlogdetails;
create function arms.insertexternalresultsqsrequestlogdetails(attributes text, body text, md5ofbody text,
    md5ofmessageattributes text, messageattributes text, messageid text, receipthandle text, requestid text,
    contentlength int, httpstatuscode text, isprocessed boolean, isdelete boolean, remarks text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externalresultsqsmessages (attributes, body, md5ofbody, md5ofmessageattributes, messageattributes,
        messageid, receipthandle, requestid, contentlength, httpstatuscode, isprocessed, isdelete, remarks)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13);
end $$;

-- The outcome of a delete ("success" or the queue's error code) for the message's row.
drop function if exists arms.updatedeletestatusforsqsmessage;
create function arms.updatedeletestatusforsqsmessage(receipthandle text, isdeleted text, messageid text default '')
returns void language plpgsql as $$
begin
    update arms.tbl_externalresultsqsmessages m set deletestatus = $2, isdelete = ($2 = 'success')
        where m.receipthandle = $1 or (coalesce($3, '') <> '' and m.messageid = $3);
end $$;

-- Raw results ([ARMS].[USP_InsertInsertRawExternalResultData]): "success" for a new attempt,
-- "duplicate" when the exam already has this roll number's result.
create table if not exists arms.tbl_rawexternalresult (
    id bigserial primary key, examuniqueid varchar(100), title varchar(500), groups varchar(500), username varchar(200),
    psid varchar(50), rollno varchar(50), email varchar(200), firstname varchar(200), lastname varchar(200),
    starttime timestamp, endtime timestamp, timetaken varchar(50), examnametype varchar(200),
    attemptedquestionssequence text, batchid varchar(100), dob date, fname varchar(200), examdate date,
    created_on timestamp not null default localtimestamp);
drop function if exists arms.usp_insertinsertrawexternalresultdata;
create function arms.usp_insertinsertrawexternalresultdata(examuniqueid text, title text, groups text, username text,
    psid text, rollno text, email text, firstname text, lastname text, starttime timestamp, endtime timestamp,
    timetaken text, examnametype text, attemptedquestionssequence text, batchid text, dob date default null,
    fname text default null, examdate date default null)
returns text language plpgsql as $$
begin
    if exists (select 1 from arms.tbl_rawexternalresult r where r.examuniqueid = $1 and r.rollno = $6) then return 'duplicate'; end if;
    insert into arms.tbl_rawexternalresult (examuniqueid, title, groups, username, psid, rollno, email, firstname, lastname,
        starttime, endtime, timetaken, examnametype, attemptedquestionssequence, batchid, dob, fname, examdate)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18);
    return 'success';
end $$;

-- Exams whose results are scored on arrival ([ARMS].[CheckIfExternalResultProcess]); an exam with no row is scored.
create table if not exists arms.tbl_externalresultexam (tid varchar(100) primary key, processresult boolean not null default true);
drop function if exists arms.checkifexternalresultprocess;
create function arms.checkifexternalresultprocess(tid text)
returns table ("ProcessResult" boolean) language plpgsql as $$
begin
    return query select e.processresult from arms.tbl_externalresultexam e where e.tid = $1;
end $$;

-- Scored results pushed by the vendors ([ARMS].[InsertExternalResultDataMain]) and their processing
-- ([ARMS].[ProcessExternalResultMain]: the batch's row is marked processed).
create table if not exists arms.tbl_externalresultmain (
    id bigserial primary key, tid varchar(100), title varchar(500), rollno varchar(50), starttime timestamp, endtime timestamp,
    timetaken varchar(50), totalquestions int, totalscore numeric(18, 2), userscore numeric(18, 2), percentage numeric(18, 2),
    source varchar(100), attdata text, examdate date, examname varchar(200), isrecalculate boolean, batchid varchar(100),
    processed_on timestamp, created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalresultdatamain;
create function arms.insertexternalresultdatamain(tid text, title text, rollno text, starttime timestamp, endtime timestamp,
    timetaken text, totalquestions int, totalscore numeric, userscore text, percentage numeric, source text, attdata text,
    examdate date default null, examname text default null, isrecalculate boolean default false, batchid text default null)
returns text language plpgsql as $$
begin
    if not $15 and exists (select 1 from arms.tbl_externalresultmain m where m.tid = $1 and m.rollno = $3) then return 'duplicate'; end if;
    insert into arms.tbl_externalresultmain (tid, title, rollno, starttime, endtime, timetaken, totalquestions, totalscore,
        userscore, percentage, source, attdata, examdate, examname, isrecalculate, batchid)
    values ($1, $2, $3, $4, $5, $6, $7, $8, nullif($9, '')::numeric, $10, $11, $12, $13, $14, $15, $16);
    return 'success';
end $$;
drop function if exists arms.processexternalresultmain;
create function arms.processexternalresultmain(tid text, rollnumber text, batchid text)
returns void language plpgsql as $$
begin
    update arms.tbl_externalresultmain m set processed_on = localtimestamp where m.tid = $1 and m.rollno = $2 and m.batchid = $3;
end $$;

-- Failures of the result intake ([ARMS].[InsertExternalResultPhase3_ExLogs]).
create table if not exists arms.tbl_externalresultphase3_exlogs (
    id bigserial primary key, tid varchar(100), rollno varchar(50), methodname varchar(200), request text, response text,
    query text, created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalresultphase3_exlogs;
create function arms.insertexternalresultphase3_exlogs(tid text, rollno text, methodname text, request text, response text, query text)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externalresultphase3_exlogs (tid, rollno, methodname, request, response, query) values ($1, $2, $3, $4, $5, $6);
end $$;

-- Subject-wise and difficulty-wise marks of a pushed result (table-valued @udt_subjectwise / @udt_difficulty:
-- the SQL Server stand-in hands a table-valued parameter over as a JSON array of rows, columns in order).
create table if not exists arms.tbl_externalsubjectwisedata (
    id bigserial primary key, tid varchar(100), rollno varchar(50), subject varchar(200), marks numeric(18, 2),
    maxmarks numeric(18, 2), rightanswer int, wronganswer int, blankanswer int, qids text, vendor varchar(100),
    created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternalsubjectwisedata;
create function arms.insertexternalsubjectwisedata(udt_subjectwise jsonb, vendor text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externalsubjectwisedata (tid, rollno, subject, marks, maxmarks, rightanswer, wronganswer, blankanswer, qids, vendor)
    select e->>0, e->>1, e->>2, (e->>3)::numeric, (e->>4)::numeric, nullif(e->>5, '')::int, nullif(e->>6, '')::int,
           nullif(e->>7, '')::int, e->>8, $2
    from jsonb_array_elements($1) e;
end $$;
create table if not exists arms.tbl_externaldifficultydata (
    id bigserial primary key, tid varchar(100), rollno varchar(50), typeofquestion varchar(100), totalnoofquestion int,
    maximum int, yourscore numeric(18, 2), average numeric(18, 2), highest numeric(18, 2), subject varchar(200),
    setname varchar(100), qids text, vendor varchar(100), created_on timestamp not null default localtimestamp);
drop function if exists arms.insertexternaldifficultydata;
create function arms.insertexternaldifficultydata(udt_difficulty jsonb, vendor text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_externaldifficultydata (tid, rollno, typeofquestion, totalnoofquestion, maximum, yourscore, average,
        highest, subject, setname, qids, vendor)
    select e->>0, e->>1, e->>2, (e->>3)::int, (e->>4)::int, (e->>5)::numeric, (e->>6)::numeric, (e->>7)::numeric,
           e->>8, e->>9, e->>10, $2
    from jsonb_array_elements($1) e;
end $$;
