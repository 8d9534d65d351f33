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
