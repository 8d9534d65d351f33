-- Utility area: the tables and procedures of the api/LorrinexInteraUtilRest, /soap and
-- api/LorrinexUtility jobs, in PostgreSQL's dialect (procedure [Schema].[Proc] = function schema.proc).
create schema if not exists dbo;
create schema if not exists ixridor;

-- AWS SQS credentials and queue per notification source ([dbo].[USP_GetAWSSQSCredentials] 'Source').
create table if not exists dbo.tbl_awssqscredentials (
    id serial primary key,
    source varchar(100) not null,
    accesskey varchar(200),
    secretkey varchar(200),
    awsqueueendpoint varchar(500),
    queuename varchar(200),
    isactive boolean not null default true);

drop function if exists dbo.usp_getawssqscredentials;
create function dbo.usp_getawssqscredentials(source text)
returns table (accesskey varchar, secretkey varchar, awsqueueendpoint varchar, queuename varchar) language plpgsql as $$
begin
    return query select c.accesskey, c.secretkey, c.awsqueueendpoint, c.queuename from dbo.tbl_awssqscredentials c
        where c.source = $1 and c.isactive order by c.id desc limit 1;
end $$;

-- Every notification request and what the queue answered ([IxriDor].Sp_Notification_log, positional).
create table if not exists ixridor.tbl_notification_log (
    id bigserial primary key,
    source varchar(100),
    request text,
    response text,
    status varchar(10),
    refrenceid varchar(200),
    created_on timestamp not null default localtimestamp);

drop function if exists ixridor.sp_notification_log;
create function ixridor.sp_notification_log(source text, request text, response text, status text, refrenceid text)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_notification_log (source, request, response, status, refrenceid) values ($1, $2, $3, $4, $5);
end $$;

-- Graph request bodies and channel lists kept by name (select Subject ... where Stream = ...):
-- 'AssignLicense' (licence to give a new user), 'CreateTeamsJson' (team settings for a new group's
-- team), and per stream the comma-separated channels a new group's team gets.
create table if not exists ixridor.tbl_msteams_stream (
    stream varchar(100) primary key,
    subject text not null);
insert into ixridor.tbl_msteams_stream (stream, subject) values
    ('AssignLicense', '{"addLicenses":[{"disabledPlans":[],"skuId":"314c4481-f395-4525-be8b-2ec4bb1e9d91"}],"removeLicenses":[]}'),
    ('CreateTeamsJson', '{"memberSettings":{"allowCreateUpdateChannels":false},"messagingSettings":{"allowUserEditMessages":true,"allowUserDeleteMessages":false},"funSettings":{"allowGiphy":true,"giphyContentRating":"strict"}}'),
    ('JEE', 'Physics,Chemistry,Mathematics'),
    ('NEET', 'Physics,Chemistry,Biology')
on conflict (stream) do nothing;

-- The Graph call-record subscription (one row per APIType; SubscriptionsId empty until created).
create table if not exists ixridor.tbl_subscriptionsmsteams (
    apitype varchar(100) primary key,
    subscriptionsid varchar(100),
    expirationdatetime varchar(50));
insert into ixridor.tbl_subscriptionsmsteams (apitype) values ('Subscriptions') on conflict (apitype) do nothing;

-- ERP (Oracle) PS_AES_FEE_OUTSTAND_PSID_MOB(PSID, P_RESULT): per course with fees outstanding, the row the mobile
-- payment is saved against: CRSEVALUE (course), CENTERID and CASHIER_OFFICE (business unit), USID (the LMS id of
-- the student's latest online transaction, if any), TERM, and SECTIONROLL, the outstanding items as 'TYPE-AMOUNT,...'.
-- Tables sysadm.ps_aes_stdnt_fee / ps_aks_online_tran come with the ERP payment files (db/erp).
create schema if not exists oracle;
drop function if exists oracle.ps_aes_fee_outstand_psid_mob;
create function oracle.ps_aes_fee_outstand_psid_mob(psid text)
returns table (crsevalue varchar, centerid varchar, usid varchar, term varchar, cashier_office varchar, sectionroll text) language plpgsql as $$
begin
    return query select f.crse_id, f.business_unit,
            (select t.usid from sysadm.ps_aks_online_tran t where t.emplid = f.emplid and t.usid <> '' order by t.id desc limit 1),
            f.strm, f.business_unit, string_agg(f.item_type || '-' || (f.amount - f.paid)::text, ',' order by f.orig_due_date)
        from sysadm.ps_aes_stdnt_fee f where f.emplid = $1 and f.amount > f.paid
        group by f.emplid, f.crse_id, f.business_unit, f.strm;
end $$;

-- LMS fee vouchers and the receipt number the ERP raised for each ([LMS].[Sp_UpdateReceiptNumber]
-- @Voucherid, @PSID, @ReceiptNumber: the number of vouchers given the receipt, 0 when none matches).
create schema if not exists lms;
create table if not exists lms.tbl_fee_voucher (
    voucherid varchar(50) primary key,
    psid varchar(20) not null,
    amount numeric(12, 2),
    receiptnumber varchar(50),
    receipt_on timestamp,
    created_on timestamp not null default localtimestamp);

drop function if exists lms.sp_updatereceiptnumber;
create function lms.sp_updatereceiptnumber(voucherid text, psid text, receiptnumber text)
returns integer language plpgsql as $$
declare n integer;
begin
    if coalesce(receiptnumber, '') = '' then raise exception 'ReceiptNumber is required'; end if;
    update lms.tbl_fee_voucher v set receiptnumber = $3, receipt_on = localtimestamp where v.voucherid = $1 and v.psid = $2;
    get diagnostics n = row_count;
    return n;
end $$;

-- Exam time codes of the score tool that the ERP takes ([ARMS].[USP_GetExamTimeCodeForERP]): the active ones.
create schema if not exists arms;
create table if not exists arms.tbl_examtimecode (
    examtimecode varchar(50) primary key,
    examname varchar(200),
    examdate date,
    isactive boolean not null default true);

drop function if exists arms.usp_getexamtimecodeforerp;
create function arms.usp_getexamtimecodeforerp()
returns table (examtimecode varchar) language plpgsql as $$
begin
    return query select e.examtimecode from arms.tbl_examtimecode e where e.isactive order by e.examdate, e.examtimecode;
end $$;
