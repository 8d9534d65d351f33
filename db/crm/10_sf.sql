-- CRM area (ISalesForce): the stored CRM OAuth token and the CRM call log (PostgreSQL dialect).
create schema if not exists sf;
create schema if not exists ixridor;

-- [SF].Sp_Insert_Tbl_Authentication 'token','instance url','user': keeps the user's latest token; bit 1 when stored.
create table if not exists sf.tbl_authentication (
    id bigserial primary key,
    authoriseduser varchar(200) not null,
    accesstoken text,
    instanceurl varchar(500),
    created_on timestamp not null default localtimestamp);

drop function if exists sf.sp_insert_tbl_authentication;
create function sf.sp_insert_tbl_authentication(accesstoken text default null, instanceurl text default null, authoriseduser text default null)
returns boolean language plpgsql as $$
begin
    insert into sf.tbl_authentication (authoriseduser, accesstoken, instanceurl) values (authoriseduser, accesstoken, instanceurl);
    return true;
end $$;

-- [SF].Sp_Get_Tbl_Authentication 'user': the user's latest token (AccessToken, InstanceUrl); no row when none is stored.
drop function if exists sf.sp_get_tbl_authentication;
create function sf.sp_get_tbl_authentication(authoriseduser text default null)
returns table ("AccessToken" text, "InstanceUrl" text) language plpgsql as $$
begin
    return query select a.accesstoken, a.instanceurl::text from sf.tbl_authentication a
        where a.authoriseduser = sp_get_tbl_authentication.authoriseduser order by a.id desc limit 1;
end $$;

-- [IxriDor].[USP_ANTHE_API_LOG]: one row per CRM/ERP exchange.
create table if not exists ixridor.tbl_anthe_api_log (
    id bigserial primary key,
    sfrequest text, sfresponse text, erprequest text, erpresponse text,
    sfusid varchar(200), sfleadid varchar(200), methodname varchar(200),
    created_on timestamp not null default localtimestamp);

drop function if exists ixridor.usp_anthe_api_log;
create function ixridor.usp_anthe_api_log(sfrequest text default null, sfresponse text default null, erprequest text default null, erpresponse text default null, sfusid text default null, sfleadid text default null, methodname text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into ixridor.tbl_anthe_api_log (sfrequest, sfresponse, erprequest, erpresponse, sfusid, sfleadid, methodname)
    values (sfrequest, sfresponse, erprequest, erpresponse, sfusid, sfleadid, methodname) returning id into n;
    return n;
end $$;

-- Student ids of the LMS (USID, SDID), the ERP (PSID) and the CRM (lead, account, opportunity), one row per student.
create table if not exists sf.tbl_student_id_mapping_master (
    id bigserial primary key,
    usid varchar(100), sdid varchar(100), psid varchar(100),
    sfleadid varchar(100), sfaccountid varchar(100), sfopportunityid varchar(100),
    created_on timestamp not null default localtimestamp, updated_on timestamp);

-- [SF].[USP_Insert_Tbl_Student_ID_Mapping_Master_Bulk] usid, sdid, psid, lead, account, opportunity: a row per CRM bulk answer record.
drop function if exists sf.usp_insert_tbl_student_id_mapping_master_bulk;
create function sf.usp_insert_tbl_student_id_mapping_master_bulk(usid text default null, sdid text default null, psid text default null, leadid text default null, accountid text default null, opportunity text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into sf.tbl_student_id_mapping_master (usid, sdid, psid, sfleadid, sfaccountid, sfopportunityid)
    values (usid, sdid, psid, leadid, accountid, opportunity) returning id into n;
    return n;
end $$;

-- [SF].Sp_InsertTbl_AntheBulkInsertLog 'response','request': the bulk lead request and the CRM's answer; bit 1 when kept.
create table if not exists sf.tbl_anthebulkinsertlog (
    id bigserial primary key, response text, request text, created_on timestamp not null default localtimestamp);

drop function if exists sf.sp_inserttbl_anthebulkinsertlog;
create function sf.sp_inserttbl_anthebulkinsertlog(response text default null, request text default null)
returns boolean language plpgsql as $$
begin
    insert into sf.tbl_anthebulkinsertlog (response, request) values (response, request);
    return true;
end $$;

-- SF.Sp_Insert_Remarks: a CRM remark on an LMS student (SDID); returns the new remark id.
create table if not exists sf.tbl_remarks (
    id bigserial primary key, sdid varchar(50), remarks text, followup timestamp, createdby varchar(100),
    createddate timestamp, previnquirytype varchar(100), responsetype varchar(100), created_on timestamp not null default localtimestamp);

drop function if exists sf.sp_insert_remarks;
create function sf.sp_insert_remarks(sdid text default null, remarks text default null, followup timestamp default null, createdby text default null, createddate timestamp default null, previnquirytype text default null, responsetype text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into sf.tbl_remarks (sdid, remarks, followup, createdby, createddate, previnquirytype, responsetype)
    values (sdid, remarks, followup, createdby, createddate, previnquirytype, responsetype) returning id into n;
    return n;
end $$;
