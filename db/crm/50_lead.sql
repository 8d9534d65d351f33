-- CRM area (ISalesForce): CRM leads saved as LMS students (SaveStudent), with the ERP's CRM-id lookups
-- (Oracle stand-in, schema public) and the LMS masters they map to (PostgreSQL dialect).
create schema if not exists dbo;
create schema if not exists sf;
create schema if not exists lms;

create table if not exists public.ps_aes_sfdc_acgr_v (acad_group varchar(10), aes_sfdc_acd_gr_id varchar(30));
create table if not exists public.ps_aes_sfdc_trm_vw (strm varchar(10), aes_sfdc_term_id varchar(30));
-- (the state view is the ERP's state table, db/crm/20_lms.sql, as the web area also defines it)
create table if not exists public.ps_aes_sfdc_stat_t (country varchar(10), state varchar(10), aes_sfdc_state_id varchar(30), primary key (country, state));
create or replace view public.ps_aes_sfdc_stat_v as select country, state, aes_sfdc_state_id from public.ps_aes_sfdc_stat_t;
create table if not exists public.ps_aes_sfdc_crse_v (crse_id varchar(20), descr10 varchar(20), aes_sfdc_crse_id varchar(30));
create table if not exists public.ps_aes_sfdc_car_vw (acad_career varchar(10), aes_sfdc_career_id varchar(30));
create table if not exists public.ps_aes_sfdc_bu_vw (business_unit varchar(10), campus varchar(20), aes_sfdc_bus_unit varchar(30));
create table if not exists public.ps_aes_sfdc_schl_v (descr varchar(200), ext_org_id varchar(20), aes_sfdc_school varchar(30));
create table if not exists dbo.tbl_crsheadtype (crsheadtypeid int, crsheadname varchar(100));
create table if not exists sf.erpcourseattributemapping (coursetypeid int, erpattribute varchar(100));
create table if not exists lms.tbl_classstudying (classstudying varchar(50), saleforceid varchar(30));

-- LMS students: one USID per person, one SDID per enquiry.
create sequence if not exists sf.seq_lead_usid;
create table if not exists sf.tbl_lead_student (
    sdid bigserial primary key, usid varchar(11) not null, firstname varchar(100), lastname varchar(100), dob timestamp, gender varchar(20),
    gfname varchar(100), mothername varchar(100), address varchar(500), city varchar(100), state varchar(50), phone varchar(20),
    email varchar(200), mobile varchar(20), classstudying varchar(50), stream varchar(10), schoolname varchar(200), coursetypeid varchar(20),
    courseheadtypeid varchar(20), center varchar(20), inquirytype varchar(50), inquirystatus varchar(50), remarks text, followupdate timestamp,
    sfleadid varchar(50), sfaccountid varchar(50), sfopportunityid varchar(50), crscode varchar(20), term varchar(10), campaignid varchar(50),
    classcrscode varchar(50), pincode varchar(20), createdby varchar(100), psid varchar(20), applicationno varchar(20),
    created_on timestamp not null default localtimestamp, updated_on timestamp);

-- SF.InsertSaleForceRecord: saves the CRM lead as an LMS student. A known SDID (SDIDBySF) is updated and answers
-- "Update@USID@SDID"; otherwise the student is added (under the USID SFUSID when given) and it answers "... USID is USID@SDID..".
drop function if exists sf.insertsaleforcerecord;
create function sf.insertsaleforcerecord(inquirytypeid text default null, source text default null, firstname text default null,
    lastname text default null, dob timestamp default null, gender text default null, gfname text default null, goccupation text default null,
    mothername text default null, address text default null, city text default null, state text default null, phone text default null,
    email text default null, mobile text default null, aflag text default null, category text default null, createdby text default null,
    phoneother text default null, stream text default null, schoolname text default null, lastpercentage text default null,
    lastgrade text default null, classstudying text default null, imagefilepath text default null, parentsalutation text default null,
    edusession text default null, ipaddress text default null, almscreatedby text default null, courseheadtypeid text default null,
    coursetypeid text default null, center text default null, inquirytype text default null, inquirystatus text default null,
    acstscholarshippercentage text default null, concpercentageoffered text default null, mktperson text default null, remarks text default null,
    followupdate timestamp default null, utmsource text default null, sfleadid text default null, sfaccountid text default null,
    sfopportunityid text default null, crscode text default null, term text default null, lead_sub_disposition text default null,
    campaignid text default null, sdidbysf text default null, classcrscode text default null, studentmobile text default null,
    pincode text default null, salebranch text default null, batchdate text default null, batchstarttime text default null,
    batchendtime text default null, sfusid text default null, doe text default null)
returns text language plpgsql as $$
declare s sf.tbl_lead_student;
begin
    if coalesce(firstname, '') = '' or coalesce(mobile, '') = '' then return 'FirstName and Mobile are required'; end if;
    update sf.tbl_lead_student t set firstname = $3, lastname = $4, dob = $5, email = $14, mobile = $15, classstudying = $24, center = $32,
        inquirystatus = $34, remarks = $38, followupdate = $39, sfleadid = coalesce($41, t.sfleadid), crscode = $44, term = $45,
        campaignid = $47, pincode = $51, updated_on = localtimestamp
    where t.sdid::text = sdidbysf returning * into s;
    if found then return 'Update@' || s.usid || '@' || s.sdid; end if;
    insert into sf.tbl_lead_student (usid, firstname, lastname, dob, gender, gfname, mothername, address, city, state, phone, email, mobile,
        classstudying, stream, schoolname, coursetypeid, courseheadtypeid, center, inquirytype, inquirystatus, remarks, followupdate, sfleadid,
        sfaccountid, sfopportunityid, crscode, term, campaignid, classcrscode, pincode, createdby)
    values (coalesce(nullif(sfusid, ''), (select t.usid from sf.tbl_lead_student t where t.mobile = $15 and t.firstname = $3 limit 1),
            '2' || lpad(nextval('sf.seq_lead_usid')::text, 10, '0')), $3, $4, $5, $6, $7, $9, $10, $11, $12, $13, $14, $15, $24, $20, $21, $31, $30,
        $32, $33, $34, $38, $39, $41, $42, $43, $44, $45, $47, $49, $51, $18)
    returning * into s;
    return 'Student saved. USID is ' || s.usid || '@' || s.sdid || '..';
end $$;

-- [LMS].SP_CheckPSIDandApplication usid, sdid, psid: "PSID@ApplicationNo" of the student, NO for what it lacks.
drop function if exists lms.sp_checkpsidandapplication;
create function lms.sp_checkpsidandapplication(usid text default null, sdid text default null, psid text default null)
returns text language plpgsql as $$
begin
    return coalesce((select coalesce(nullif(t.psid, ''), 'NO') || '@' || coalesce(nullif(t.applicationno, ''), 'NO')
        from sf.tbl_lead_student t where t.usid = $1 and t.sdid::text = $2), 'NO@NO');
end $$;

-- [dbo].[Sp_CheckAPICall_Log] @APIMethodName, @Request: every lead call as it came.
create table if not exists dbo.tbl_checkapicall_log (id bigserial primary key, apimethodname varchar(200), request text, created_on timestamp not null default localtimestamp);
drop function if exists dbo.sp_checkapicall_log;
create function dbo.sp_checkapicall_log(apimethodname text default null, request text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into dbo.tbl_checkapicall_log (apimethodname, request) values ($1, $2) returning id into n;
    return n;
end $$;
