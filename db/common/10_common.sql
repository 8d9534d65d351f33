-- Common and digital-platform jobs (contracts ILorrinexCommon api/AC and ILorrinexDigital api/AD):
-- the SQL Server procedures (function schema.proc) and the ERP's Oracle procedures (function in schema oracle)
-- that LorrinexComDR, LorrinexCommonBL and LorrinexDigitalDR call, with the tables they read and write.
create schema if not exists ixridor;
create schema if not exists lms;
create schema if not exists sf;
create schema if not exists dbo;
create schema if not exists oracle;

-- ERP student summary (PS_AKS_GetActiveDataByPSID: PSID in, refcursor out).
create table if not exists oracle.ps_aes_active_stdnt (emplid varchar(11) primary key, name varchar(100), usid varchar(20),
    address varchar(250), city varchar(50), mobile varchar(15), emailid varchar(100), class varchar(20), dob date,
    sream varchar(50), aes_father_name varchar(100), prog_action varchar(10));
create or replace function oracle.ps_aks_getactivedatabypsid(psid text)
returns table (name varchar, usid varchar, city varchar, address varchar, mobile varchar, emailid varchar, class varchar,
    dob date, sream varchar, aes_father_name varchar, prog_action varchar) language plpgsql stable as $$
begin
    return query select s.name, s.usid, s.city, s.address, s.mobile, s.emailid, s.class, s.dob, s.sream, s.aes_father_name, s.prog_action
        from oracle.ps_aes_active_stdnt s where s.emplid = psid;
end $$;

-- ERP online transactions (PS_AKS_Save_OnlineTrans_Auto: 18 inputs by position, out Id;
-- PS_UPDATE_TRANSTATUS_Auto_K: the payment outcome of a voucher; fails when the ERP has no such voucher).
create table if not exists oracle.ps_aes_online_trans (id serial primary key, userid varchar(32), first_name varchar(100),
    last_name varchar(100), email varchar(100), voucherid varchar(50), amount varchar(20), transactionid varchar(100),
    transaction_dt timestamp, centercode varchar(20), coursename varchar(100), source varchar(50), usid varchar(20),
    sdid varchar(20), inquirystatus varchar(50), coursecode varchar(20), classstudying varchar(20), term varchar(10),
    inst_detail varchar(200), paymentid varchar(100), paymentstatus varchar(50), paymentsource varchar(50), updated_on timestamp);
create or replace function oracle.ps_aks_save_onlinetrans_auto(userid text, firstname text, lastname text, email text,
    voucherid text, transactionamount text, transactionid text, transactiondate timestamp, centercode text, coursename text,
    source text, usid text, sdid text, inquirystatus text, coursecode text, classstudying text, term text, inst_detail text,
    out id integer) language plpgsql as $$
begin
    insert into oracle.ps_aes_online_trans (userid, first_name, last_name, email, voucherid, amount, transactionid, transaction_dt,
        centercode, coursename, source, usid, sdid, inquirystatus, coursecode, classstudying, term, inst_detail)
    values (userid, firstname, lastname, email, voucherid, transactionamount, transactionid, transactiondate, centercode,
        coursename, source, usid, sdid, inquirystatus, coursecode, classstudying, term, inst_detail) returning ps_aes_online_trans.id into id;
end $$;
drop function if exists oracle.ps_update_transtatus_auto_k;
create function oracle.ps_update_transtatus_auto_k(usid text, voucherid text, paymentid text, paymentstatus text, paymentsource text)
returns integer language plpgsql as $$
begin
    update oracle.ps_aes_online_trans t set paymentid = $3, paymentstatus = $4, paymentsource = $5, updated_on = localtimestamp
        where t.voucherid = $2 and t.usid = $1;
    if not found then raise exception 'no ERP transaction for voucher % of %', $2, $1; end if;
    return 1;
end $$;

-- API log of the digital jobs ([IxriDor].[SP_LorrinexDigital_API_Log]).
create table if not exists ixridor.tbl_lorrinexdigital_api_log (id bigserial primary key, apitype varchar(200), vendor varchar(200),
    request text, response text, requeststatus varchar(200), created_on timestamp not null default localtimestamp);
create or replace function ixridor.sp_lorrinexdigital_api_log(apitype text default null, vendor text default null,
    request text default null, response text default null, requeststatus text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_lorrinexdigital_api_log (apitype, vendor, request, response, requeststatus) values ($1, $2, $3, $4, $5);
end $$;

-- Help-desk tickets ([IxriDor].[USP_ResolveTicket] @TicketTitle, @Data: the number of open tickets it resolved).
create table if not exists ixridor.tbl_helpdesk_ticket (id serial primary key, title varchar(200), status varchar(20) not null default 'Open',
    resolution text, resolved_on timestamp);
create or replace function ixridor.usp_resolveticket(tickettitle text, data text default null) returns integer language plpgsql as $$
declare n integer;
begin
    update ixridor.tbl_helpdesk_ticket set status = 'Resolved', resolution = data, resolved_on = localtimestamp
        where title = tickettitle and status <> 'Resolved';
    get diagnostics n = row_count;
    return n;
end $$;

-- LMS users ([LMS].[Sp_LMSUserDisable] @UserId, @Status: rows changed).
create table if not exists lms.tbl_lms_user (userid varchar(50) primary key, username varchar(100), status varchar(10) not null default '1',
    updated_on timestamp);
create or replace function lms.sp_lmsuserdisable(userid text, status text) returns integer language plpgsql as $$
declare n integer;
begin
    update lms.tbl_lms_user u set status = $2, updated_on = localtimestamp where u.userid = $1;
    get diagnostics n = row_count;
    return n;
end $$;

-- Photo pushes the ERP refused ([IxriDor].[USP_Synch_Photo_Log]).
create table if not exists ixridor.tbl_synch_photo_log (id bigserial primary key, psid varchar(20), photo text, status varchar(50),
    response text, created_on timestamp not null default localtimestamp);
create or replace function ixridor.usp_synch_photo_log(psid text, photo text default null, status text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_synch_photo_log (psid, photo, status, response) values ($1, $2, $3, $4);
end $$;

-- Default short-URL lifetime in days (USP_Get_GetShortURLKey, column KeyValue).
create table if not exists dbo.tbl_shorturl_key (keyname varchar(50) primary key, keyvalue varchar(50));
insert into dbo.tbl_shorturl_key values ('ExpiryDays', '90') on conflict do nothing;
create or replace function dbo.usp_get_getshorturlkey() returns table (keyvalue varchar) language plpgsql stable as $$
begin
    return query select k.keyvalue from dbo.tbl_shorturl_key k where k.keyname = 'ExpiryDays';
end $$;

-- Platform class code -> LMS class ([IxriDor].[Sp_GetClassStudyingMapper] 'code').
create table if not exists ixridor.tbl_classstudying_mapper (classcode varchar(20) primary key, lmsclass varchar(20));
create or replace function ixridor.sp_getclassstudyingmapper(code text) returns table (classcode varchar, lmsclass varchar)
language plpgsql stable as $$
begin
    return query select m.classcode, m.lmsclass from ixridor.tbl_classstudying_mapper m where m.classcode = code;
end $$;

-- LMS/CRM NID master: platform products (course) by term, centre, class and stream.
-- [SF].[Sp_LMS_SFDC_NID_Master] 'term','center','course','class','stream' keeps one; [SF].[Get_LMS_SFDC_NID_MASTER] finds them,
-- [SF].[SP_GetLMS_SFDC_MappedData_Auto] maps a lead's product, [IxriDor].[SP_GetCourseMappingwithNID] maps course ids.
create table if not exists sf.tbl_lms_sfdc_nid_master (id serial primary key, term varchar(10), centerid varchar(20), courseid varchar(50),
    class varchar(20), stream varchar(50), subscriptionid varchar(50), subscriptiontype varchar(50),
    created_on timestamp not null default localtimestamp, unique (term, centerid, courseid));
create or replace function sf.sp_lms_sfdc_nid_master(term text, centerid text, courseid text, class text, stream text)
returns void language plpgsql as $$
#variable_conflict use_column
begin
    if coalesce($3, '') = '' then raise exception 'course id is required'; end if;
    insert into sf.tbl_lms_sfdc_nid_master (term, centerid, courseid, class, stream) values ($1, $2, $3, $4, $5)
        on conflict (term, centerid, courseid) do update set class = excluded.class, stream = excluded.stream;
end $$;
create or replace function sf.get_lms_sfdc_nid_master(productid text, productsubscriptionid text default '', keyword text default '')
returns table (productnid text, courseid varchar, term varchar, centerid varchar, class varchar, stream varchar) language plpgsql stable as $$
begin
    return query select 'NID' || m.id, m.courseid, m.term, m.centerid, m.class, m.stream from sf.tbl_lms_sfdc_nid_master m
        where m.courseid = productid and (coalesce(productsubscriptionid, '') = '' or productsubscriptionid in (m.subscriptionid, m.subscriptiontype, m.term))
          and (coalesce(keyword, '') = '' or concat_ws(' ', m.class, m.stream, m.centerid) ilike '%' || keyword || '%')
        order by m.id;
end $$;
create or replace function sf.sp_getlms_sfdc_mappeddata_auto(center text, nid text, subtype text, subid text, p_term text, courseclass text)
returns table (productnid text, courseid varchar, centerid varchar, term varchar, class varchar, stream varchar) language plpgsql stable as $$
begin
    return query select 'NID' || m.id, m.courseid, m.centerid, m.term, m.class, m.stream from sf.tbl_lms_sfdc_nid_master m
        where m.courseid = nid and m.centerid = center and (coalesce($5, '') = '' or m.term = $5)
          and (coalesce(courseclass, '') = '' or m.class = courseclass);
end $$;
create or replace function ixridor.sp_getcoursemappingwithnid(courseids text)
returns table (productnid text, courseid varchar, term varchar, subscriptionid varchar, subscriptiontype varchar) language plpgsql stable as $$
begin
    return query select 'NID' || m.id, m.courseid, m.term, m.subscriptionid, m.subscriptiontype from sf.tbl_lms_sfdc_nid_master m
        where m.courseid = any (string_to_array(courseids, ','));
end $$;

-- LMS orders of the platform: amount and USID by voucher ([IxriDor].[SP_GetAmount]), payment outcome
-- ([IxriDor].[UpdateTransectionStatus_Auto_K], fails when the voucher is unknown) and application numbers
-- by SDID ([IxriDor].[Sp_Update_Application]).
create table if not exists lms.tbl_digital_order (sdid varchar(20) primary key, usid varchar(20), voucherid varchar(50), amount numeric(12, 2),
    paymentid varchar(100), paymentstatus varchar(50), paymentsource varchar(50), paymenturl varchar(500), applicationnumber varchar(50),
    updated_on timestamp);
create or replace function ixridor.sp_getamount(voucherid text) returns table (usid varchar, sdid varchar, amount numeric) language plpgsql stable as $$
begin
    return query select o.usid, o.sdid, o.amount from lms.tbl_digital_order o where o.voucherid = $1;
end $$;
create or replace function ixridor.updatetransectionstatus_auto_k(usid text, voucherid text, paymentid text default null,
    paymentstatus text default null, paymentsource text default null, paymenturl text default null) returns void language plpgsql as $$
begin
    update lms.tbl_digital_order o set paymentid = $3, paymentstatus = $4, paymentsource = $5, paymenturl = $6, updated_on = localtimestamp
        where o.voucherid = $2 and o.usid = $1;
    if not found then raise exception 'no LMS order for voucher %', $2; end if;
end $$;
create or replace function ixridor.sp_update_application(sdid text, applicationnumber text) returns void language plpgsql as $$
begin
    update lms.tbl_digital_order o set applicationnumber = $2, updated_on = localtimestamp where o.sdid = $1;
end $$;

-- CRM opportunity and account of an SDID ([IxriDor].GetOpportunityAccount).
create table if not exists ixridor.tbl_sfdc_opportunity_account (sdid varchar(20) primary key, psid varchar(20), opportunityid varchar(30),
    accountid varchar(30), stagename varchar(50));
create or replace function ixridor.getopportunityaccount(sdid text)
returns table (psid varchar, opportunityid varchar, accountid varchar, stagename varchar) language plpgsql stable as $$
begin
    return query select o.psid, o.opportunityid, o.accountid, o.stagename from ixridor.tbl_sfdc_opportunity_account o where o.sdid = $1;
end $$;
