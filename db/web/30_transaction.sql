-- Website enquiry with its online transaction (Iklt SaveStudentTransactionWebsiteUTM) and its payment status
-- (UpdateTransStatus: ERP then LMS), PostgreSQL dialect.
create schema if not exists ixridor;
create schema if not exists dbo;

-- The LMS's online transactions, one per voucher, with the enquiry that came with it.
create table if not exists dbo.tbl_onlinetransaction (
    id bigserial primary key, voucherid varchar(100) unique not null, usid varchar(50), sdid varchar(50), firstname varchar(200),
    lastname varchar(200), mobile varchar(50), email varchar(200), transactionamount varchar(50), userid varchar(50), paymentsource varchar(100),
    coursename varchar(200), courseid varchar(50), centercode varchar(50), termid varchar(20), installmentdetail varchar(500), itemtype varchar(500),
    cashierofficer varchar(100), enquiry jsonb, transstatus varchar(100) not null default 'Pending', paymentid varchar(100),
    created_on timestamp not null default localtimestamp, updated_on timestamp);

-- [IxriDor].[SaveStudentTransactionWebsiteUTM] @FirstName..@Cashierofficer: keeps (or replaces, same voucher) the transaction
-- and answers 'Saved@<transaction id>'.
drop function if exists ixridor.savestudenttransactionwebsiteutm;
create function ixridor.savestudenttransactionwebsiteutm(firstname text default null, lastname text default null, mobile text default null,
    email text default null, city text default null, state text default null, source text default null, strmcsrsmasterid text default null,
    centreid text default null, inquirystatus text default null, remarks text default null, utmsource text default null, utmid text default null,
    utmcampaign text default null, utmmedium text default null, gclid text default null, utmother1 text default null, utmother2 text default null,
    utmother3 text default null, erpcourse text default null, termid text default null, leadpriority text default null, leadtype text default null,
    campaign text default null, responseincallbackurl boolean default false, strclass text default null, courseid text default null,
    centercode text default null, voucherid text default null, responsebycallbackurllink text default null, transactionamount text default null,
    userid text default null, paymentsource text default null, coursename text default null, usid text default null, sdid text default null,
    installmentdetail text default null, itemtype text default null, cashierofficer text default null)
returns text language plpgsql as $$
#variable_conflict use_column
declare n bigint;
begin
    if coalesce($29, '') = '' or coalesce($3, '') = '' then raise exception 'VoucherID and Mobile are required'; end if;
    insert into dbo.tbl_onlinetransaction as t (voucherid, usid, sdid, firstname, lastname, mobile, email, transactionamount, userid, paymentsource,
        coursename, courseid, centercode, termid, installmentdetail, itemtype, cashierofficer, enquiry)
    values ($29, $35, $36, $1, $2, $3, $4, $31, $32, $33, $34, $27, $28, $21, $37, $38, $39, jsonb_build_object('city', city, 'state', state,
        'source', source, 'strmcsrsmasterid', strmcsrsmasterid, 'centreid', centreid, 'inquirystatus', inquirystatus, 'remarks', remarks,
        'utmsource', utmsource, 'utmid', utmid, 'utmcampaign', utmcampaign, 'utmmedium', utmmedium, 'gclid', gclid, 'utmother1', utmother1,
        'utmother2', utmother2, 'utmother3', utmother3, 'erpcourse', erpcourse, 'leadpriority', leadpriority, 'leadtype', leadtype,
        'campaign', campaign, 'class', strclass, 'callback', responsebycallbackurllink))
    on conflict (voucherid) do update set usid = excluded.usid, sdid = excluded.sdid, transactionamount = excluded.transactionamount,
        installmentdetail = excluded.installmentdetail, itemtype = excluded.itemtype, enquiry = excluded.enquiry, updated_on = localtimestamp
    returning t.id into n;
    return 'Saved@' || n;
end $$;

-- UpdateTransectionStatus @USID,@SDID,@VoucherID,@PaymentID,@PaymentStatus,@PaymentSource (LMS): 'Success', or 'failed...'.
create or replace function dbo.updatetransectionstatus(usid text, sdid text, voucherid text, paymentid text, paymentstatus text, paymentsource text)
returns text language plpgsql as $$
begin
    update dbo.tbl_onlinetransaction t set transstatus = $5, paymentid = $4, paymentsource = coalesce(nullif($6, ''), t.paymentsource),
        usid = coalesce(nullif($1, ''), t.usid), sdid = coalesce(nullif($2, ''), t.sdid), updated_on = localtimestamp
    where t.voucherid = $3;
    return case when found then 'Success' else 'failed: no transaction for voucher ' || coalesce($3, '') end;
end $$;

-- ERP PS_UPDATE_TRANSTATUS (USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource): the ERP's record of the payment.
create table if not exists public.ps_aks_trans_status (voucherid varchar(100) primary key, usid varchar(50), sdid varchar(50),
    paymentid varchar(100), paymentstatus varchar(100), paymentsource varchar(100), updated_on timestamp not null default localtimestamp);
create or replace function public.ps_update_transtatus(usid text, sdid text, voucherid text, paymentid text, paymentstatus text, paymentsource text)
returns text language plpgsql as $$
#variable_conflict use_column
begin
    if coalesce($3, '') = '' then raise exception 'VoucherID is required'; end if;
    insert into public.ps_aks_trans_status values ($3, $1, $2, $4, $5, $6)
    on conflict (voucherid) do update set paymentid = excluded.paymentid, paymentstatus = excluded.paymentstatus,
        paymentsource = excluded.paymentsource, updated_on = localtimestamp;
    return 'S';
end $$;
