-- CRM area (ISalesForce): leads that bypass the LMS (SaveStudentByPassLMS): the staged CRM request, the ERP PSID request log,
-- and the LMS student's PSID/application number (PostgreSQL dialect).
create schema if not exists sf;
create schema if not exists lms;
create schema if not exists dbo;

create table if not exists sf.tbl_psid_appid_staging (
    id bigserial primary key, firstname varchar(100), lastname varchar(100), dob timestamp, fathername varchar(100), address varchar(500),
    city varchar(100), state varchar(50), email varchar(200), mobile varchar(20), classstudying varchar(50), stream varchar(20),
    courseid varchar(50), sfleadid varchar(50), sfaccountid varchar(50), sfopportunityid varchar(50), acadprogm varchar(50), acadplan varchar(50),
    psidflag varchar(10), appidflag varchar(10), request text, response text, term varchar(10), centerid varchar(10), pincode varchar(20),
    sdidbysf varchar(20), sfusid varchar(20), sfpsid varchar(20), usid varchar(20), sdid varchar(20), psid varchar(20), applicationid varchar(20),
    created_on timestamp not null default localtimestamp);

-- SF.InsertSFRecordStaging: keeps the CRM request; its id is the temporary USID until the LMS issues one.
drop function if exists sf.insertsfrecordstaging;
create function sf.insertsfrecordstaging(firstname text default null, lastname text default null, dob timestamp default null,
    fathername text default null, address text default null, city text default null, state text default null, email text default null,
    mobile text default null, classstudying text default null, stream text default null, courseid text default null, sfleadid text default null,
    sfaccountid text default null, sfopportunityid text default null, acadprogm text default null, acadplan text default null,
    psidflag text default null, appidflag text default null, request text default null, response text default null, term text default null,
    centerid text default null, pincode text default null, sdidbysf text default null, sfusid text default null, sfpsid text default null)
returns text language plpgsql as $$
declare n bigint;
begin
    insert into sf.tbl_psid_appid_staging (firstname, lastname, dob, fathername, address, city, state, email, mobile, classstudying, stream,
        courseid, sfleadid, sfaccountid, sfopportunityid, acadprogm, acadplan, psidflag, appidflag, request, response, term, centerid, pincode,
        sdidbysf, sfusid, sfpsid, usid, sdid)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27,
        nullif($26, ''), nullif($25, '')) returning id into n;
    return n::text;
end $$;

-- The ERP PSID requests per LMS id ([dbo].[Sp_PSID_creation_Log]); [LMS].[Sp_PSID_creation_RequestCheck] counts those already made.
create table if not exists dbo.tbl_psid_creation_log (
    id bigserial primary key, usid varchar(20), firstname varchar(100), lastname varchar(100), gfname varchar(100), mobile varchar(20),
    dob varchar(20), result text, psid varchar(20), createdby varchar(100), created_on timestamp not null default localtimestamp);
drop function if exists dbo.sp_psid_creation_log;
create function dbo.sp_psid_creation_log(usid text default null, firstname text default null, lastname text default null, gfname text default null,
    mobile text default null, dob text default null, result text default null, psid text default null, createdby text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into dbo.tbl_psid_creation_log (usid, firstname, lastname, gfname, mobile, dob, result, psid, createdby)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9) returning id into n;
    return n;
end $$;
drop function if exists lms.sp_psid_creation_requestcheck;
create function lms.sp_psid_creation_requestcheck(usid text default null)
returns table (requests bigint) language plpgsql as $$
begin
    return query select count(*) from dbo.tbl_psid_creation_log l where l.usid = $1;
end $$;

-- [dbo].[Sp_PSIDAppIdStaging_Log] @Usid, @Request, @Response, @PSID: steps of the bypass flow.
create table if not exists dbo.tbl_psidappidstaging_log (
    id bigserial primary key, usid text, request text, response text, psid varchar(50), created_on timestamp not null default localtimestamp);
drop function if exists dbo.sp_psidappidstaging_log;
create function dbo.sp_psidappidstaging_log(usid text default null, request text default null, response text default null, psid text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into dbo.tbl_psidappidstaging_log (usid, request, response, psid) values ($1, $2, $3, $4) returning id into n;
    return n;
end $$;

-- [LMS].[USP_UpdatePSIDAppIdByPassLMS]: the PSID and application number of an LMS student.
create table if not exists lms.tbl_student_psid (
    usid varchar(20) primary key, sdid varchar(20), psid varchar(20), appid varchar(20), acadplan varchar(50), acadprogm varchar(50),
    updated_on timestamp not null default localtimestamp);
drop function if exists lms.usp_updatepsidappidbypasslms;
create function lms.usp_updatepsidappidbypasslms(psid text default null, usid text default null, sdid text default null, appid text default null,
    acadplan text default null, acadprogm text default null)
returns integer language plpgsql as $$
begin
    if coalesce(usid, '') = '' then return 0; end if;
    insert into lms.tbl_student_psid values ($2, $3, $1, $4, $5, $6)
    on conflict on constraint tbl_student_psid_pkey do update set sdid = excluded.sdid, psid = excluded.psid, appid = excluded.appid,
        acadplan = excluded.acadplan, acadprogm = excluded.acadprogm, updated_on = localtimestamp;
    return 1;
end $$;

-- The bypass flow reads a source's id as lms.tbl_source.id.
alter table lms.tbl_source add column if not exists id int generated always as (sourceid) stored;

-- LMS ids are 11 digits (the bypass flow and the ERP calls check USID length 11): the LMS student sequence (db/dorvefen) issues them so.
create sequence if not exists lms.seq_usid start 10000000001;
select setval('lms.seq_usid', 10000000000) where (select last_value from lms.seq_usid) < 10000000000;
