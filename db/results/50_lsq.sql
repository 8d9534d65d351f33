-- Schema [ARMS]: exam registrations (ER) the lead platform pushes, and their request log
-- (PostgreSQL dialect; procedure = function of the same name, @Param = parameter).
create schema if not exists arms;

create table if not exists arms.tbl_lsqerdatarequestlogs (
    id bigserial primary key, requestid varchar(100), request text, response text, status varchar(100),
    created_on timestamp not null default localtimestamp);
drop function if exists arms.insertlsqerdatarequestlogs;
create function arms.insertlsqerdatarequestlogs(requestid text, request text default null, response text default null, status text default null)
returns void language plpgsql as $$
begin
    insert into arms.tbl_lsqerdatarequestlogs (requestid, request, response, status) values ($1, $2, $3, $4);
end $$;

-- One registration per activity ([ARMS].[InsertExamRegistrationDetailsFromLSQ]); a later push of the same
-- activity updates it.
create table if not exists arms.tbl_examregistrationfromlsq (
    prospectactivityid varchar(100) primary key, prospectid varchar(100), rollnumber varchar(50), stream varchar(50), term varchar(50),
    classstudying varchar(50), dob varchar(50), examdate varchar(50), branchcode varchar(50), name varchar(200), fathername varchar(200),
    psid varchar(50), email varchar(200), city varchar(100), examcenter varchar(200), phone varchar(50), statecode varchar(50),
    sfid varchar(100), created_on timestamp not null default localtimestamp, updated_on timestamp);
drop function if exists arms.insertexamregistrationdetailsfromlsq;
create function arms.insertexamregistrationdetailsfromlsq(prospectactivityid text, prospectid text, rollnumber text, stream text, term text,
    classstudying text, dob text, examdate text, branchcode text, name text, fathername text, psid text, email text, city text,
    examcenter text, phone text, statecode text, sfid text)
returns void language plpgsql as $$
begin
    if coalesce($1, '') = '' then raise exception 'ProspectActivityId is required'; end if;
    insert into arms.tbl_examregistrationfromlsq as r (prospectactivityid, prospectid, rollnumber, stream, term, classstudying, dob, examdate,
        branchcode, name, fathername, psid, email, city, examcenter, phone, statecode, sfid)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18)
    on conflict on constraint tbl_examregistrationfromlsq_pkey do update set prospectid = excluded.prospectid, rollnumber = excluded.rollnumber, stream = excluded.stream,
        term = excluded.term, classstudying = excluded.classstudying, dob = excluded.dob, examdate = excluded.examdate,
        branchcode = excluded.branchcode, name = excluded.name, fathername = excluded.fathername, psid = excluded.psid, email = excluded.email,
        city = excluded.city, examcenter = excluded.examcenter, phone = excluded.phone, statecode = excluded.statecode, sfid = excluded.sfid,
        updated_on = localtimestamp;
end $$;

-- Scored results to push to the lead platform as result activities ([ARMS].[USP_GetResultDataForLSQActivity]
-- @testrecID, @rollNumber (NULL: every roll number of the test)): the published results (anthe.tbl_antheresult)
-- with OP INSERT, or UPDATE and the activity id once a push went through ([ARMS].[InsertResultPushStatusForLSQ]).
create table if not exists arms.tbl_lsqresultpush (
    testrecid varchar(100), rollnumber varchar(50), activityid varchar(100), message varchar(200), isupdated boolean,
    created_on timestamp not null default localtimestamp, updated_on timestamp, primary key (testrecid, rollnumber));
drop function if exists arms.insertresultpushstatusforlsq;
create function arms.insertresultpushstatusforlsq(testrecid text, rollnumber text, activityid text, message text, isupdated boolean)
returns void language plpgsql as $$
begin
    insert into arms.tbl_lsqresultpush as p (testrecid, rollnumber, activityid, message, isupdated) values ($1, $2, nullif($3, ''), $4, $5)
    on conflict on constraint tbl_lsqresultpush_pkey do update
        set activityid = coalesce(excluded.activityid, p.activityid), message = excluded.message, isupdated = excluded.isupdated, updated_on = localtimestamp;
end $$;
drop function if exists arms.usp_getresultdataforlsqactivity;
create function arms.usp_getresultdataforlsqactivity(testrecid text, rollnumber text default null)
returns table ("AESL_AdmFee__c" varchar, "AESL_CashAward_Classroom_Course_Type_E__c" varchar, "AESL_CashAward_Digital_Course_Type_F__c" varchar,
    "AESL_CenterCode__c" varchar, "AESL_CentreName__c" varchar, "AESL_Class__c" varchar, "AESL_ClassOpted__c" varchar, "AESL_Date_of_Exam__c" text,
    "AESL_DisplayRemarks__c" varchar, "AESL_DOB__c" text, "AESL_Eligible_Scholarship__c" varchar, "AESL_Name__c" varchar, "AESL_Percentage__c" varchar,
    "AESL_PSID__c" varchar, "AESL_RegFee__c" varchar, "AESL_RollNo__c" varchar, "AESL_Stream_Class__c" varchar, "AESL_StreamRank__c" text,
    "AESL_Technology_Examination_Fee__c" varchar, "AESL_TestRecId__c" varchar, "AESL_TuitionFee__c" varchar, "GFName__c" varchar, "Type__c" varchar,
    "OP" text, "ResultActivityId" varchar) language plpgsql as $$
begin
    return query select r.admfee, r.eligible_cashaward_twotheefouryear_classroomcourse, r.eligible_cashaward_oneyear_longterm_digitalcourse,
        r.centercode, r.centername, r.classstudying, r.classopted, e.examdate::text, r.displayremarks, to_char(r.dob, 'YYYY-MM-DD'), r.cashaward,
        r.name, r.scholarshippercentage, r.psid, r.regfee, r.rollno, r.stream, r.rank::text, r.technology_examination_fee, r.testrecid,
        r.tuitionfee, r.fname, r.status, case when p.activityid is null then 'INSERT' else 'UPDATE' end, p.activityid
    from anthe.tbl_antheresult r
    left join arms.tbl_lsqresultpush p on p.testrecid = r.testrecid and p.rollnumber = r.rollno
    left join arms.tbl_examregistrationfromlsq e on e.rollnumber = r.rollno
    where r.testrecid = $1 and ($2 is null or $2 = '' or r.rollno = $2) order by r.srno;
end $$;

-- The exam registration (ER activity) and lead of a roll number ([ARMS].[GetERAndProspectIdForRollNumber]).
drop function if exists arms.geterandprospectidforrollnumber;
create function arms.geterandprospectidforrollnumber(rollnumber text)
returns table ("ERId" varchar, "ProspectId" varchar) language plpgsql as $$
begin
    return query select e.prospectactivityid, e.prospectid from arms.tbl_examregistrationfromlsq e where e.rollnumber = $1
        order by coalesce(e.updated_on, e.created_on) desc limit 1;
end $$;

-- Calls to the lead platform ([IxriDor].[SP_Insert_LSQ_API_Log], [IxriDor].[Insert_BYJULS_Logs]).
create schema if not exists ixridor;
create table if not exists ixridor.tbl_lsq_api_log (
    id bigserial primary key, apitype varchar(200), vendor varchar(200), request text, response text, requeststatus varchar(200),
    created_on timestamp not null default localtimestamp);
drop function if exists ixridor.sp_insert_lsq_api_log;
create function ixridor.sp_insert_lsq_api_log(apitype text default null, vendor text default null, request text default null,
    response text default null, requeststatus text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_lsq_api_log (apitype, vendor, request, response, requeststatus) values ($1, $2, $3, $4, $5);
end $$;
drop function if exists ixridor.insert_byjuls_logs;
create function ixridor.insert_byjuls_logs(apitype text default null, request text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_lsq_api_log (apitype, vendor, request, response) values ($1, 'TORTEMEX', $2, $3);
end $$;
