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
