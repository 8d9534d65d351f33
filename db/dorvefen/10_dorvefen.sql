-- Hosts of the IDorveFen (api/TB) and IEducatorcom (api/AE) jobs, PostgreSQL dialect.
-- ERP (Oracle) objects sit in schema public (on the Oracle stand-in's search path); SQL Server ones in ixridor.
create schema if not exists ixridor;

-- The token (app setting DorveFenAccessToken) that getRCC2 and ItutorForgetPassword's SMS send pass (Service1 getRCC2, DorveFen.ItutorForgetPassword);
-- the table comes from db/ixridor.sql, which may load later (then the tests add the row).
do $$ begin
    if to_regclass('ixridor.tbl_accesstoken') is not null then
        insert into ixridor.tbl_accesstoken (accesstoken, vendor) select 'Dorvefenaccestoken', 'DorveFen'
        where not exists (select 1 from ixridor.tbl_accesstoken where accesstoken = 'Dorvefenaccestoken');
    end if;
end $$;

-- ERP view PS_AES_RCC_ENRL_VW: RCC enrolments by receipt day (getRCC queries RECEIPT_DT = 'dd-Mon-yy').
create table if not exists public.ps_aes_rcc_enrl_vw (
    emplid varchar(20), name varchar(200), receipt_nbr varchar(30), receipt_dt date, amount numeric(12,2), campus varchar(20));

-- ERP student master and procedure PS_AKS_SerachbyPSID_NewEntry(PSID, P_RESULT out refcursor): the student of a PSID.
create table if not exists public.ps_aks_student (
    psid varchar(20) primary key, name varchar(200), usid varchar(20), city varchar(100), address varchar(500),
    mobile varchar(20), emailid varchar(200), class varchar(50), dob varchar(20), sream varchar(50),
    aes_father_name varchar(200), prog_action varchar(20));

create or replace function public.ps_aks_serachbypsid_newentry(psid text)
returns table (name varchar, usid varchar, city varchar, address varchar, mobile varchar, emailid varchar,
               class varchar, dob varchar, sream varchar, aes_father_name varchar)
language plpgsql as $$
begin
    return query select s.name, s.usid, s.city, s.address, s.mobile, s.emailid, s.class, s.dob, s.sream, s.aes_father_name
                 from public.ps_aks_student s where s.psid = $1;
end $$;

-- Exams a student sat ([IxriDor].[Sp_Educatorcom_GetExamTyebyPSID] / [Sp_Educatorcom_GetExambyPSID] 'PSID', AESLFMSDBNEW).
create table if not exists ixridor.tbl_educatorcom_exam (
    id bigserial primary key, psid varchar(20) not null, examtype varchar(50), examname varchar(200),
    examdate date, rollno varchar(30), testrecid varchar(30));

create or replace function ixridor.sp_educatorcom_getexamtyebypsid(psid text)
returns table (examtype varchar) language plpgsql as $$
begin
    return query select distinct e.examtype from ixridor.tbl_educatorcom_exam e where e.psid = $1 order by 1;
end $$;

create or replace function ixridor.sp_educatorcom_getexambypsid(psid text)
returns table (examtype varchar, examname varchar, examdate date, rollno varchar, testrecid varchar) language plpgsql as $$
begin
    return query select e.examtype, e.examname, e.examdate, e.rollno, e.testrecid
                 from ixridor.tbl_educatorcom_exam e where e.psid = $1 order by e.examdate, e.id;
end $$;

-- iTutor app leads (ItutorAppSaveLead / ItutorAppSaveLeadNew). Schemas sf, lms, dbo.
create schema if not exists sf;
create schema if not exists lms;
create schema if not exists dbo;

-- App SKU -> LMS/CRM course mapping ([SF].[SP_GetLMS_SFDC_MappedData] 'Nid','SubType','SubId'; _New 'SKU').
create table if not exists sf.tbl_itutor_sku_mapping (
    id serial primary key, lms_sku_nid varchar(20), subscription_type varchar(50), subscription_id varchar(20), sku varchar(100),
    lms_sfdc_centerid varchar(10), lms_sfdc_class varchar(20), lms_sfdc_courseid varchar(20), lms_sfdc_priority varchar(10),
    lms_sfdc_stream varchar(50), lms_sfdc_strmcrsid varchar(10), lms_sfdc_term varchar(10));

create or replace function sf.sp_getlms_sfdc_mappeddata(nid text, subtype text, subid text)
returns setof sf.tbl_itutor_sku_mapping language plpgsql as $$
begin
    return query select * from sf.tbl_itutor_sku_mapping m
                 where m.lms_sku_nid = $1 and m.subscription_type = $2 and m.subscription_id = $3 order by m.id limit 1;
end $$;

create or replace function sf.sp_getlms_sfdc_mappeddata_new(sku text)
returns setof sf.tbl_itutor_sku_mapping language plpgsql as $$
begin
    return query select * from sf.tbl_itutor_sku_mapping m where m.sku = $1 order by m.id limit 1;
end $$;

-- LMS stream-course master (lms.tbl_StreamCrsMaster) and course heads (tbl_CrsHeadType).
create table if not exists lms.tbl_streamcrsmaster (id int primary key, streamid int, coursetypeid int, courseheadtypeid int);
create table if not exists lms.tbl_crsheadtype (crsheadtypeid int primary key, crsheadname varchar(50));

-- LMS inquiries: [LMS].[InsertLMSRecordAPI] saves the student and its inquiry, @USID/@SDID/@CampusID/@Return_Message out.
-- A mobile already on file gives that student's ids back.
create sequence if not exists lms.seq_usid start 100000001;
create sequence if not exists lms.seq_sdid start 500000001;
create table if not exists lms.tbl_student (
    usid varchar(12) primary key, sdid varchar(12) unique, firstname varchar(100), lastname varchar(100), mobile varchar(20), email varchar(200),
    city varchar(100), state varchar(50), source varchar(20), stream varchar(10), courseheadtypeid varchar(10), coursetypeid varchar(10),
    center varchar(10), classstudying varchar(50), inquirystatus varchar(50), term varchar(10), courseid varchar(20), uid varchar(30),
    gps_location varchar(100), statetb varchar(50), citytb varchar(50), pincode varchar(20), createdby varchar(100),
    created_on timestamp not null default localtimestamp);

drop function if exists lms.insertlmsrecordapi;
create function lms.insertlmsrecordapi(inquirytypeid text default null, source text default null, firstname text default null,
    lastname text default null, dob text default null, gender text default null, gfname text default null, goccupation text default null,
    mothername text default null, address text default null, city text default null, state text default null, phone text default null,
    email text default null, mobile text default null, aflag text default null, createdby text default null, category text default null,
    phoneother text default null, schoolname text default null, lastpercentage text default null, lastgrade text default null,
    classstudying text default null, imagefilepath text default null, parentsalutation text default null, edusession text default null,
    ipaddress text default null, almscreatedby text default null, stream text default null, courseheadtypeid text default null,
    coursetypeid text default null, center text default null, inquirytype text default null, inquirydate text default null,
    inquirystatus text default null, acstscholarshippercentage text default null, concpercentageoffered text default null,
    mktperson text default null, regdone text default null, remarks text default null, followupdate text default null,
    utmsource text default null, term text default null, courseid text default null, uid text default null,
    gps_location text default null, statetb text default null, citytb text default null, pincode text default null,
    out usid text, out sdid text, out campusid text, out return_message text)
language plpgsql as $$
declare s lms.tbl_student;
begin
    if coalesce(firstname, '') = '' or coalesce(mobile, '') = '' then
        return_message := 'First Name and Mobile are mandatory'; return;
    end if;
    select * into s from lms.tbl_student t where t.mobile = insertlmsrecordapi.mobile order by t.created_on limit 1;
    if found then
        usid := s.usid; sdid := s.sdid; campusid := s.center; return_message := 'Student already exists'; return;
    end if;
    usid := nextval('lms.seq_usid')::text; sdid := nextval('lms.seq_sdid')::text; campusid := center;
    insert into lms.tbl_student values (usid, sdid, firstname, lastname, mobile, email, city, state, source, stream, courseheadtypeid,
        coursetypeid, center, classstudying, inquirystatus, term, courseid, uid, gps_location, statetb, citytb, pincode, createdby);
    return_message := 'Record saved successfully';
end $$;

-- [LMS].[AddUTMS]: the campaign tags of an inquiry.
create table if not exists lms.tbl_utms (
    id bigserial primary key, sdid bigint, utmid varchar(200), utmsource varchar(200), utmcampaign varchar(200), utmmedium varchar(200),
    gclid varchar(200), createdby varchar(100), created_on timestamp not null default localtimestamp);

create or replace function lms.addutms(sdid bigint, utmid text default null, utmsource text default null, utmcampaign text default null,
    utmmedium text default null, gclid text default null, createdby text default null)
returns void language plpgsql as $$
begin
    insert into lms.tbl_utms (sdid, utmid, utmsource, utmcampaign, utmmedium, gclid, createdby) values ($1, $2, $3, $4, $5, $6, $7);
end $$;

-- SP_insertiTutorAppSaveLeadNewLog @RequestString, @ResponseString, @Exception.
create table if not exists dbo.tbl_itutorappsaveleadnew_log (
    id bigserial primary key, requeststring text, responsestring text, exception text, created_on timestamp not null default localtimestamp);

create or replace function dbo.sp_insertitutorappsaveleadnewlog(requeststring text default null, responsestring text default null, exception text default null)
returns void language plpgsql as $$
begin
    insert into dbo.tbl_itutorappsaveleadnew_log (requeststring, responsestring, exception) values ($1, $2, $3);
end $$;

-- Platform users made through CreateUser (SqlBulkCopy into IxriDor.Users, DorveFenPush.cs SaveUser; its column
-- mappings match names case-sensitively, hence the quoted names).
create table if not exists ixridor.users (
    id bigserial primary key, "Name" varchar(200), "Email" varchar(200), "Password" varchar(200), "Phone" varchar(20), "Class" varchar(50),
    "Stream" varchar(50), "Groups" varchar(200), "UID" varchar(30), "LoginVia" varchar(30), created_on timestamp not null default localtimestamp);

-- The lead's CRM side (the thread SaveStudentSalesForce): ERP value of an LMS inquiry status
-- ([SF].[USP_GetErpValueOFInquiryStatus] 'status'), the inquiry's ERP course mapping ([SF].[USP_StudentMapingWithErpService])
-- and the CRM lead call log ([SF].USP_InsertSaleForceLeadLog).
create table if not exists sf.tbl_inquirystatus_map (lms_status varchar(50) primary key, erp_status varchar(50));

create or replace function sf.usp_geterpvalueofinquirystatus(lmsstatus text)
returns text language plpgsql as $$
begin
    return (select m.erp_status from sf.tbl_inquirystatus_map m where m.lms_status = $1);
end $$;

create table if not exists sf.tbl_student_erp_mapping (
    id bigserial primary key, sdid bigint, courseid varchar(20), term varchar(10), createdby varchar(100), campus varchar(10),
    campaignid varchar(50), classcourse varchar(50), created_on timestamp not null default localtimestamp);

create or replace function sf.usp_studentmapingwitherpservice(sdid bigint, courseid text default null, term text default null,
    createdby text default null, campus text default null, campaignid text default null, classcourse text default null)
returns void language plpgsql as $$
begin
    insert into sf.tbl_student_erp_mapping (sdid, courseid, term, createdby, campus, campaignid, classcourse) values ($1, $2, $3, $4, $5, $6, $7);
end $$;

create table if not exists sf.tbl_saleforce_lead_log (
    id bigserial primary key, sdid bigint, requeststring text, responsestring text, createdby varchar(100),
    created_on timestamp not null default localtimestamp);

create or replace function sf.usp_insertsaleforceleadlog(sdid bigint, requeststring text default null, responsestring text default null, createdby text default null)
returns void language plpgsql as $$
begin
    insert into sf.tbl_saleforce_lead_log (sdid, requeststring, responsestring, createdby) values ($1, $2, $3, $4);
end $$;
