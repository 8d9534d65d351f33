-- CRM area (ISalesForce): ANTHE admission (PostOrderForANTHE): the LMS and ERP lookups and logs on its path (PostgreSQL dialect).
create schema if not exists sf;
create schema if not exists lms;
create schema if not exists dbo;
create schema if not exists ixridor;
create schema if not exists oracle;

-- [SF].[USP_Get_Anthe_TB_SKU] stream, class, course: the learning platform's SKU of an ANTHE product.
create table if not exists sf.tbl_anthe_tb_sku (stream varchar(50), classstudying varchar(20), courseid varchar(50), tbsku varchar(100));
drop function if exists sf.usp_get_anthe_tb_sku;
create function sf.usp_get_anthe_tb_sku(stream text default null, classstudying text default null, course text default null)
returns text language plpgsql as $$
begin
    return (select t.tbsku from sf.tbl_anthe_tb_sku t where t.stream = $1 and t.classstudying = $2 and t.courseid = $3 limit 1);
end $$;

-- [IxriDor].[Sp_GetERPPaymentSource] vendor: the ERP's payment source code of a payment vendor (compared without case).
create table if not exists ixridor.tbl_erp_payment_source (payment_vendor varchar(100), erp_payment_source varchar(50));
drop function if exists ixridor.sp_geterppaymentsource;
create function ixridor.sp_geterppaymentsource(payment_vendor text default null)
returns text language plpgsql as $$
begin
    return (select s.erp_payment_source from ixridor.tbl_erp_payment_source s where lower(s.payment_vendor) = lower($1) limit 1);
end $$;

-- [LMS].[Sp_UpdateApplicationNumber] sdid, application, term, plan, program, created by: an LMS product's ERP application.
create table if not exists lms.tbl_student_application (sdid varchar(20) primary key, applicationno varchar(20), term varchar(10),
    acadplan varchar(50), acadprog varchar(50), createdby varchar(100), updated_on timestamp not null default localtimestamp);
drop function if exists lms.sp_updateapplicationnumber;
create function lms.sp_updateapplicationnumber(sdid text default null, applicationnumber text default null, term text default null,
    acad_plan text default null, acad_prog text default null, createdby text default null)
returns void language plpgsql as $$
begin
    insert into lms.tbl_student_application as a values ($1, $2, $3, $4, $5, $6)
    on conflict on constraint tbl_student_application_pkey do update set applicationno = excluded.applicationno, term = excluded.term, acadplan = excluded.acadplan,
        acadprog = excluded.acadprog, createdby = excluded.createdby, updated_on = localtimestamp;
end $$;

-- IxriDor.Sp_Generate_Application @PSID, @Request, @Response: each ERP application / fee receipt request and its outcome.
create table if not exists ixridor.tbl_generate_application_log (id bigserial primary key, psid varchar(50), request text, response text,
    created_on timestamp not null default localtimestamp);
drop function if exists ixridor.sp_generate_application;
create function ixridor.sp_generate_application(psid text default null, request text default null, response text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_generate_application_log (psid, request, response) values ($1, $2, $3);
end $$;

-- [dbo].[Sp_Psid_Creation_Resp_Time_Log] @PSID, @MinTime, @CreatedDate, @isValue: the fee receipt sends of a PSID (MinTime '' = sent)
-- and the repeats held back; [dbo].[Sp_Psid_Creation_Resp_Time] @PSID: when it was last sent (CreatedDate), no row when never.
create table if not exists dbo.tbl_psid_creation_resp_time (id bigserial primary key, psid varchar(20), mintime varchar(10), createddate text,
    isvalue varchar(10));
drop function if exists dbo.sp_psid_creation_resp_time_log;
create function dbo.sp_psid_creation_resp_time_log(psid text default null, mintime text default null, createddate text default null, isvalue text default null)
returns void language plpgsql as $$
begin
    insert into dbo.tbl_psid_creation_resp_time (psid, mintime, createddate, isvalue) values ($1, $2, $3, $4);
end $$;
drop function if exists dbo.sp_psid_creation_resp_time;
create function dbo.sp_psid_creation_resp_time(psid text default null)
returns table ("CreatedDate" text) language plpgsql as $$
begin
    return query select t.createddate from dbo.tbl_psid_creation_resp_time t where t.psid = $1 and coalesce(t.mintime, '') = '' order by t.id desc limit 1;
end $$;

-- [IxriDor].[SP_DPT_Email_Log] psid, email: logs the learning-platform login mail; 'Success' when logged.
create table if not exists ixridor.tbl_dpt_email_log (id bigserial primary key, psid varchar(100), email varchar(200),
    created_on timestamp not null default localtimestamp);
drop function if exists ixridor.sp_dpt_email_log;
create function ixridor.sp_dpt_email_log(psid text default null, email text default null)
returns text language plpgsql as $$
begin
    insert into ixridor.tbl_dpt_email_log (psid, email) values ($1, $2);
    return 'Success';
end $$;

-- [IxriDor].[Sp_GetExamtemplates] id: a mail template (App.config DPTExtendedEmail names the learning-platform login mail).
create table if not exists ixridor.tbl_mail_template (id int primary key, template text);
insert into ixridor.tbl_mail_template values (17, 'Your learning-platform login: {PSID}, password {Password}') on conflict (id) do nothing;
drop function if exists ixridor.sp_getexamtemplates;
create function ixridor.sp_getexamtemplates(id text default null)
returns text language plpgsql as $$
begin
    return (select t.template from ixridor.tbl_mail_template t where t.id = $1::int);
end $$;

-- ERP (Oracle) PS_AES_INST_KEL Crseid, Term, BUSINESSUNIT -> P_RESULT: the fee items of a course, term and centre.
create table if not exists oracle.ps_aes_inst_kel_t (crse_id varchar(20), strm varchar(10), business_unit varchar(10), item_type varchar(20),
    descr varchar(100), amount varchar(20), amount_total varchar(20), tax varchar(20));
drop function if exists oracle.ps_aes_inst_kel;
create function oracle.ps_aes_inst_kel(crseid text, term text, businessunit text)
returns table (item_type varchar, descr varchar, amount varchar, amount_total varchar, tax varchar) language plpgsql as $$
begin
    return query select t.item_type, t.descr, t.amount, t.amount_total, t.tax from oracle.ps_aes_inst_kel_t t
        where t.crse_id = $1 and t.strm = $2 and t.business_unit = $3 order by t.item_type;
end $$;

-- ERP (Oracle) PS_AKS_Save_OnlineTrans_Anthe: 19 inputs by position, out Id: an ANTHE product's online payment.
create table if not exists oracle.ps_aks_onlinetrans_anthe (id integer generated by default as identity (start with 100001) primary key, userid varchar(32), first_name varchar(100),
    last_name varchar(100), email varchar(100), voucherid varchar(50), amount varchar(20), transactionid varchar(100), transaction_dt timestamp,
    centercode varchar(20), coursename varchar(100), source varchar(50), usid varchar(20), sdid varchar(20), coursecode varchar(20),
    classstudying varchar(20), term varchar(10), inst_detail varchar(200), psid varchar(20), act_transaction_dt timestamp);
drop function if exists oracle.ps_aks_save_onlinetrans_anthe;
create function oracle.ps_aks_save_onlinetrans_anthe(userid text, firstname text, lastname text, email text, voucherid text,
    transactionamount text, transactionid text, transactiondate timestamp, centercode text, coursename text, source text, usid text, sdid text,
    coursecode text, classstudying text, term text, inst_detail text, psid text, act_transactiondate timestamp, out id integer) language plpgsql as $$
begin
    insert into oracle.ps_aks_onlinetrans_anthe (userid, first_name, last_name, email, voucherid, amount, transactionid, transaction_dt, centercode,
        coursename, source, usid, sdid, coursecode, classstudying, term, inst_detail, psid, act_transaction_dt)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19) returning ps_aks_onlinetrans_anthe.id into id;
end $$;

-- The ERP's CRM account and opportunity links of a student (PS_AES_SFDC_EMPL_T, PS_AES_SFDC_OPPR_T) are in 60_closewon.sql.
