-- Partner contracts (Jodo, Paytm, ACE, SparkTG, Daffodil, student attendance): their tables and procedures
-- on AESLFMSDB / AESLSTDDB, in PostgreSQL's dialect. Procedure [dbo].[X] = function dbo.x; @Param = parameter.
create schema if not exists dbo;
create schema if not exists ixridor;

-- [IxriDor].[SP_IxriDorJodo_API_Log] / [SP_LorrinexAPT_Jodo_Exception_Log] 'ApiType','Vendor','Request','Response|Exception','RequestStatus'
create table if not exists ixridor.tbl_jodo_api_log (id bigserial primary key, apitype varchar(200), vendor varchar(200),
    request text, response text, exception text, requeststatus varchar(200), created_on timestamp not null default localtimestamp);
create or replace function ixridor.sp_ixridorjodo_api_log(apitype text, vendor text, request text, response text, requeststatus text)
returns void language plpgsql as $$ begin
    insert into ixridor.tbl_jodo_api_log (apitype, vendor, request, response, requeststatus) values (apitype, vendor, request, response, requeststatus);
end $$;
create or replace function ixridor.sp_lorrinexapt_jodo_exception_log(apitype text, vendor text, request text, exception text, requeststatus text)
returns void language plpgsql as $$ begin
    insert into ixridor.tbl_jodo_api_log (apitype, vendor, request, exception, requeststatus) values (apitype, vendor, request, exception, requeststatus);
end $$;

-- SparkTG IVR calls: USP_AddToIvrMaster answers 1 for a new call, 2 when the call id is already stored.
create table if not exists dbo.tbl_ivr_master (callid varchar(100) primary key, sdid varchar(100), customernumber varchar(30),
    callduration varchar(30), starttime varchar(40), endtime varchar(40), calltype varchar(50), created_on timestamp not null default localtimestamp);
create table if not exists dbo.tbl_ivr_details (id bigserial primary key, callid varchar(100), name varchar(200), value varchar(500),
    created_on timestamp not null default localtimestamp);
create or replace function dbo.usp_addtoivrmaster(callid text, sdid text, customernumber text, callduration text, starttime text, endtime text, calltype text)
returns int language plpgsql as $$ begin
    if exists (select 1 from dbo.tbl_ivr_master m where m.callid = $1) then return 2; end if;
    insert into dbo.tbl_ivr_master values ($1, $2, $3, $4, $5, $6, $7);
    return 1;
end $$;
create or replace function dbo.usp_addtoivrdetails(callid text, name text, value text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_ivr_details (callid, name, value) values ($1, $2, $3);
end $$;

-- ANTHE registrations synced to Daffodil: the data of a voucher (for a valid token) and its sync status.
create table if not exists dbo.tbl_daffodil_anthe (voucherid varchar(50) primary key, studentname varchar(200), mobile varchar(20),
    email varchar(200), class varchar(20), examcentre varchar(200), examdate date, syncstatus smallint, syncresponse text, synced_on timestamp);
drop function if exists dbo.usp_getanthedatafordaffodil;
create function dbo.usp_getanthedatafordaffodil(accesstoken text, voucherid text)
returns table (voucher_id varchar, student_name varchar, mobile varchar, email varchar, class varchar, exam_centre varchar, exam_date text)
language plpgsql as $$ begin
    if not ixridor.getstatusofaccesstokenoraccessip(accesstoken, '') then return; end if;
    return query select a.voucherid, a.studentname, a.mobile, a.email, a.class, a.examcentre, to_char(a.examdate, 'YYYY-MM-DD')
        from dbo.tbl_daffodil_anthe a where a.voucherid = usp_getanthedatafordaffodil.voucherid;
end $$;
create or replace function dbo.usp_updateanthedatasyncstatusfordaffodil(voucherid text, syncstatus text, response text)
returns int language plpgsql as $$ declare n int; begin
    update dbo.tbl_daffodil_anthe a set syncstatus = $2::smallint, syncresponse = $3, synced_on = localtimestamp where a.voucherid = $1;
    get diagnostics n = row_count; return n;
end $$;

-- Student attendance (AESLSTDDB): app FCM tokens, face-recognition punches and students, their logs.
create table if not exists dbo.tbl_stdatt_fcmtoken (psid varchar(50) primary key, fcmtoken text, updated_on timestamp not null default localtimestamp);
create table if not exists dbo.tbl_stdatt_log (id bigserial primary key, kind varchar(50), psid varchar(50), request text, response text,
    detail text, created_on timestamp not null default localtimestamp);
create table if not exists dbo.tbl_facereco_punch (id bigserial primary key, batchid varchar(50), psid varchar(50), punchtime timestamp,
    ip varchar(50), facerecosysid varchar(50), facerecodeviceid varchar(50), facerecocenterid varchar(50), created_on timestamp not null default localtimestamp);
create table if not exists dbo.tbl_facereco_student (psid varchar(50) primary key, facerecosysid varchar(50), facerecopusheddate timestamp,
    facerecopushedstatus varchar(50));
create or replace function dbo.usp_push_lorrinexstdattfcmtoken(psid text, fcmtoken text)
returns int language plpgsql as $$ begin
    insert into dbo.tbl_stdatt_fcmtoken as t values ($1, $2)
    on conflict on constraint tbl_stdatt_fcmtoken_pkey do update set fcmtoken = excluded.fcmtoken, updated_on = localtimestamp;
    return 1;
end $$;
create or replace function dbo.usp_push_lorrinexstdattfcmtokenlog(request text, response text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_stdatt_log (kind, request, response) values ('FcmToken', $1, $2);
end $$;
create or replace function dbo.usp_push_facerecoattendancelog(request text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_stdatt_log (kind, request) values ('FaceRecoAttendance', $1);
end $$;
create or replace function dbo.usp_push_ixrorarawpunchforsmsstage_facereco(batchid text, psid text, punchtime timestamp, ip text,
    facerecosysid text, facerecodeviceid text, facerecocenterid text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_facereco_punch (batchid, psid, punchtime, ip, facerecosysid, facerecodeviceid, facerecocenterid)
    values ($1, $2, $3, $4, $5, $6, $7);
end $$;
create or replace function dbo.usp_push_pushstddatatofacerecolog(psid text, studentname text, studentimagepath text, studentpaymentstatus text,
    lastupdateddate text, response text, centerid text, facerecosysid text, mode text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_stdatt_log (kind, psid, request, response) values ('PushStdDataToFaceReco', $1,
        json_build_object('studentName', $2, 'studentImagePath', $3, 'studentPaymentStatus', $4, 'lastUpdatedDate', $5,
                          'centerid', $7, 'facerecosysid', $8, 'mode', $9)::text, $6);
end $$;
create or replace function dbo.usp_pushfacerecostddata(psid text, facerecosysid text, facerecopusheddate timestamp, facerecopushedstatus text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_facereco_student as s values ($1, $2, $3, $4)
    on conflict on constraint tbl_facereco_student_pkey do update set facerecosysid = coalesce(nullif(excluded.facerecosysid, ''), s.facerecosysid),
        facerecopusheddate = excluded.facerecopusheddate, facerecopushedstatus = excluded.facerecopushedstatus;
end $$;
create or replace function dbo.usp_push_lorrinexattstdsmssqlexceptionlog(sqlquery text, exeception text)
returns void language plpgsql as $$ begin
    insert into dbo.tbl_stdatt_log (kind, request, detail) values ('Exception', $1, $2);
end $$;
