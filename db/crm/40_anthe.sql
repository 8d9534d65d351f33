-- CRM area (ISalesForce): ANTHE registrations synced to the CRM by voucher, and the CRM's callback (PostgreSQL dialect).
create schema if not exists anthe;

create table if not exists anthe.tbl_anthe_sfdc_sync (
    id bigserial primary key, voucherid varchar(50), us_id varchar(50), sfdc_sdid varchar(50), first_name varchar(100),
    last_name varchar(100), mobile varchar(20), email varchar(200), exam_date varchar(20), centre varchar(100),
    syncstatus smallint, sfresponse text, sfdc_lead_id varchar(50), callback_status varchar(50), updated_on timestamp);

-- USP_GetAntheDataForSFDC @accessToken, @voucherId (one id or a comma list): the registrations to send, for a valid token only.
drop function if exists dbo.usp_getanthedataforsfdc;
create function dbo.usp_getanthedataforsfdc(accesstoken text default null, voucherid text default null)
returns table (us_id varchar, sfdc_sdid varchar, voucher_id varchar, first_name varchar, last_name varchar, mobile varchar,
    email varchar, exam_date varchar, centre varchar) language plpgsql as $$
begin
    if not ixridor.getstatusofaccesstokenoraccessip(accesstoken, '') then return; end if;
    return query select a.us_id, a.sfdc_sdid, a.voucherid, a.first_name, a.last_name, a.mobile, a.email, a.exam_date, a.centre
        from anthe.tbl_anthe_sfdc_sync a where a.voucherid = any(string_to_array(replace($2, ' ', ''), ',')) order by a.id;
end $$;

-- USP_UpdateAntheDataSyncStatusForSFDC @voucherId, @syncStatus (1 success, 2 failed, 3 exception), @response: the sync outcome.
drop function if exists dbo.usp_updateanthedatasyncstatusforsfdc;
create function dbo.usp_updateanthedatasyncstatusforsfdc(voucherid text default null, syncstatus text default null, response text default null)
returns integer language plpgsql as $$
declare n integer;
begin
    update anthe.tbl_anthe_sfdc_sync a set syncstatus = $2::smallint, sfresponse = $3, updated_on = localtimestamp
    where a.voucherid = any(string_to_array(replace($1, ' ', ''), ','));
    get diagnostics n = row_count;
    return n;
end $$;

-- USP_UpdateFromAntheDataSyncCallBackSFDC @accessToken, @dataJson: the CRM's per-registration answer ("us_id", "sfdc_lead_id",
-- "status" of each object; the caller turns every ',' into '-'); returns the rows it updated, an error when it names none.
drop function if exists dbo.usp_updatefromanthedatasynccallbacksfdc;
create function dbo.usp_updatefromanthedatasynccallbacksfdc(accesstoken text default null, datajson text default null)
returns table (voucherid varchar, us_id varchar, sfdc_lead_id varchar, callback_status varchar) language plpgsql as $$
declare o text; usid text; lead text; st text; found_any boolean := false;
begin
    foreach o in array coalesce((select array_agg(m[1]) from regexp_matches(coalesce(datajson, ''), '\{([^{}]*)\}', 'g') m), '{}') loop
        usid := substring(o from '"us_id"\s*:\s*"([^"]*)"');
        lead := substring(o from '"sfdc_lead_id"\s*:\s*"([^"]*)"');
        st := substring(o from '"status"\s*:\s*"([^"]*)"');
        continue when usid is null;
        update anthe.tbl_anthe_sfdc_sync a set sfdc_lead_id = coalesce(lead, a.sfdc_lead_id), callback_status = st, updated_on = localtimestamp
        where a.us_id = usid;
        found_any := found_any or found;
        return query select a.voucherid, a.us_id, a.sfdc_lead_id, a.callback_status from anthe.tbl_anthe_sfdc_sync a where a.us_id = usid;
    end loop;
    if not found_any then raise exception 'no known us_id in the callback'; end if;
end $$;

-- Staged ANTHE post orders waiting for their PSID, and the CRM callback of each ([IxriDor].[USP_*PSID*Staging*]).
create table if not exists ixridor.tbl_psid_generation_staging (
    id bigserial primary key, batchid varchar(50), recordid varchar(50), rollno varchar(50), usid varchar(50), request text,
    psid varchar(50), psidstatus int, response text, erpresponse text, sfrequest text, sfresponse text,
    callbackapiispicked boolean not null default false, callbackapistatus int, created_on timestamp not null default localtimestamp, updated_on timestamp);

create table if not exists ixridor.tbl_psid_generation_errorlog (
    id bigserial primary key, request text, erpresponse text, methodname varchar(300), recordid varchar(50), rollno varchar(50),
    usid varchar(50), batchid varchar(50), created_on timestamp not null default localtimestamp);

drop function if exists ixridor.usp_insertpsidgenerationrequest;
create function ixridor.usp_insertpsidgenerationrequest(request text default null, recordid text default null, rollno text default null,
    usid text default null, batchid text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into ixridor.tbl_psid_generation_staging (request, recordid, rollno, usid, batchid) values ($1, $2, $3, $4, $5) returning id into n;
    return n;
end $$;

drop function if exists ixridor.usp_getpostorderrequestfromstaging;
create function ixridor.usp_getpostorderrequestfromstaging(batchid text default null, recordid text default null)
returns text language plpgsql as $$
begin
    return (select s.request from ixridor.tbl_psid_generation_staging s where s.batchid = $1 and s.recordid = $2 order by s.id desc limit 1);
end $$;

drop function if exists ixridor.usp_getsfrequestcallbackapistaging;
create function ixridor.usp_getsfrequestcallbackapistaging(batchid text default null, recordid text default null)
returns text language plpgsql as $$
begin
    return (select s.sfrequest from ixridor.tbl_psid_generation_staging s where s.batchid = $1 and s.recordid = $2 order by s.id desc limit 1);
end $$;

drop function if exists ixridor.usp_updatestatusinsfcallbackapistaging;
create function ixridor.usp_updatestatusinsfcallbackapistaging(callbackapiispicked boolean default null, callbackapistatus int default null,
    sfresponse text default null, batchid text default null, recordid text default null)
returns void language plpgsql as $$
begin
    update ixridor.tbl_psid_generation_staging s set callbackapiispicked = $1, callbackapistatus = $2, sfresponse = $3, updated_on = localtimestamp
    where s.batchid = $4 and s.recordid = $5;
end $$;

drop function if exists ixridor.usp_insertpsidgenerationerrorlog;
create function ixridor.usp_insertpsidgenerationerrorlog(request text default null, erpresponse text default null, methodname text default null,
    recordid text default null, rollno text default null, usid text default null, batchid text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_psid_generation_errorlog (request, erpresponse, methodname, recordid, rollno, usid, batchid) values ($1, $2, $3, $4, $5, $6, $7);
end $$;
