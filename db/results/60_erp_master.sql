-- The ERP (Oracle, through the Oracle client stand-in: schema "oracle") tables the exam-master query of
-- ExternalResultDr.CraeteMaster reads, with the columns it reads; and the ARMS master of an external test.
create schema if not exists oracle;
create schema if not exists arms;
create table if not exists oracle.ps_aes_itemexam1 (emplid varchar(20), crse_id varchar(20), business_unit varchar(10), strm varchar(10),
    exam_dt date, aes_class_cd varchar(10), aes_ext_roll_no varchar(30));
create table if not exists oracle.ps_crse_catalog (crse_id varchar(20), course_title_long varchar(200));
create table if not exists oracle.ps_crse_offer (crse_id varchar(20), campus varchar(10), subject varchar(50), acad_group varchar(10));
create table if not exists oracle.ps_aes_person_tbl (emplid varchar(20), aes_father_name varchar(100), aes_mother_name varchar(100),
    us_soc_cd varchar(10), aes_schol_cat varchar(20), percentage numeric(6,2), blood_type varchar(5), ext_org_id varchar(20));
create table if not exists oracle.ps_names (emplid varchar(20), first_name varchar(50), last_name varchar(50), lastupddttm timestamp);
create table if not exists oracle.ps_person (emplid varchar(20), birthdate date, birthplace varchar(200));
create table if not exists oracle.ps_pers_nid (emplid varchar(20), national_id varchar(20), primary_nid varchar(1));
create table if not exists oracle.ps_campus_tbl (campus varchar(10), descr varchar(100), eff_status varchar(1), location varchar(20));
create table if not exists oracle.ps_aes_rollnbr (emplid varchar(20), crse_id varchar(20), strm varchar(10), effdt date,
    external_system varchar(20), external_system_id varchar(30));
create table if not exists oracle.ps_us_soc_tbl (us_soc_cd varchar(10), descr varchar(100));
create table if not exists oracle.ps_ext_org_tbl (ext_org_id varchar(20), descr varchar(100));
create table if not exists oracle.ps_email_addresses (emplid varchar(20), email_addr varchar(100), pref_email_flag varchar(1));
create table if not exists oracle.ps_location_tbl (location varchar(20), state varchar(10), country varchar(3), eff_status varchar(1));
create table if not exists oracle.ps_state_tbl (state varchar(10), country varchar(3), descr varchar(100));
create table if not exists oracle.ps_aes_stdnt_pswd (emplid varchar(20), crse_id varchar(20), strm varchar(10), password varchar(50));

-- How an external test's master is made ([ARMS].[USP_GetMasterDetailsExternalTestType] @TID, @RollNumber).
create table if not exists arms.tbl_externaltestmaster (
    tid varchar(100) primary key, fromdate date, campus varchar(20), examtype varchar(50), term varchar(10), mastername varchar(200),
    masterfrom varchar(50), stream varchar(5), erptype varchar(20), session varchar(20), class varchar(10));
drop function if exists arms.usp_getmasterdetailsexternaltesttype;
create function arms.usp_getmasterdetailsexternaltesttype(tid text, rollnumber text default null)
returns table ("FromDate" text, "Campus" varchar, "ExamType" varchar, "term" varchar, "MasterName" varchar, "MasterFrom" varchar,
    "stream" varchar, "erptype" varchar, "session" varchar, "class" varchar) language plpgsql as $$
begin
    return query select to_char(m.fromdate, 'YYYY-MM-DD'), m.campus, m.examtype, m.term, m.mastername, m.masterfrom, m.stream, m.erptype,
        m.session, m.class from arms.tbl_externaltestmaster m where m.tid = split_part($1, ',', 1);
end $$;

-- [ARMS].MasterDetails: the students of a master, filled by SqlBulkCopy with the code's column names (it matches
-- destination names case-sensitively).
create table if not exists arms.masterdetails (
    "MASTERNAME" text, "REGNO" text, "TESTRECID" text, "SESSIONYEAR" text, "CENTERCODE" text, "ROLLNO" text, "SECTION" text,
    "SCRROLLNO" text, "NAME" text, "GFNAME" text, "MOTHERNAME" text, "GOCCUPATION" text, "DOB" text, "ADDRESS" text, "STATE" text,
    "PHONE" text, "OTHERPHONE" text, "MOBILE" text, "EMAIL" text, "CATEGORY" text, "SCHOOLNAME" text, "PERCENTAGE" numeric(6,2),
    "USERID" text, "BLOODGROUP" text, "PASSWORD" text, "STREAMID" text, "BATCHID" text, "CENTRENAME" text, "REMARKS" text,
    "COURSENAME" text, "CENTERID" text, "COURSESESSION" text, "STATEID" text, "PSID" text, "ExamType" text, "createdby" text,
    "Createddate" text, "Examdate" date, "MasterFrom" text, "MasterCenter" text, "TID" text,
    created_on timestamp not null default localtimestamp);
-- [ARMS].[DeleteExternalMasterDetails]: a master made again replaces its students (one roll number's when given).
drop function if exists arms.deleteexternalmasterdetails;
create function arms.deleteexternalmasterdetails(tid text, examdate text, mastername text, rollnumber text default null)
returns void language plpgsql as $$
begin
    delete from arms.masterdetails m where m."TID" = $1 and m."MASTERNAME" = $3 and ($4 is null or m."ROLLNO" = $4);
end $$;

-- One student of a master, for a roll number made again ([ARMS].[InsertSingleMasterDataExt]; SESSION and CLASSNBR
-- have no column in [ARMS].MasterDetails).
drop function if exists arms.insertsinglemasterdataext;
create function arms.insertsinglemasterdataext(mastername text default null, regno text default null, testrecid int default null, sessionyear text default null,
    centercode text default null, rollno text default null, section text default null, scrrollno text default null, name
    text default null, gfname text default null, mothername text default null, goccupation text default null, dob text
    default null, address text default null, state text default null, phone text default null, otherphone text default null,
    mobile text default null, email text default null, category text default null, schoolname text default null, percentage
    text default null, bloodgroup text default null, userid text default null, password text default null, streamid text
    default null, batchid text default null, centrename text default null, remarks text default null, coursename text
    default null, centerid text default null, session text default null, coursesession text default null, classnbr text
    default null, stateid text default null, psid text default null, examtype text default null, createdby text default
    null, createddate text default null, examdate text default null, masterfrom text default null, mastercenter text default
    null, tid text default null)
returns void language plpgsql as $$
begin
    insert into arms.masterdetails ("MASTERNAME", "REGNO", "TESTRECID", "SESSIONYEAR", "CENTERCODE", "ROLLNO", "SECTION", "SCRROLLNO", "NAME", "GFNAME",
    "MOTHERNAME", "GOCCUPATION", "DOB", "ADDRESS", "STATE", "PHONE", "OTHERPHONE", "MOBILE", "EMAIL", "CATEGORY",
    "SCHOOLNAME", "PERCENTAGE", "BLOODGROUP", "USERID", "PASSWORD", "STREAMID", "BATCHID", "CENTRENAME", "REMARKS",
    "COURSENAME", "CENTERID", "COURSESESSION", "STATEID", "PSID", "ExamType", "createdby", "Createddate", "Examdate",
    "MasterFrom", "MasterCenter", "TID")
    values ($1::text, $2::text, $3::text, $4::text, $5::text, $6::text, $7::text, $8::text, $9::text, $10::text, $11::text,
    $12::text, $13::text, $14::text, $15::text, $16::text, $17::text, $18::text, $19::text, $20::text, $21::text,
    nullif($22,'')::numeric, $23::text, $24::text, $25::text, $26::text, $27::text, $28::text, $29::text, $30::text,
    $31::text, $33::text, $35::text, $36::text, $37::text, $38::text, $39::text, nullif($40,'')::date, $41::text, $42::text,
    $43::text);
end $$;

-- The ERP's details of a roll number written over the placeholder ("dummy") student of the test's master
-- ([ARMS].[UpdateDummyMasterFromERPExt]): the row of that TID and roll number.
drop function if exists arms.updatedummymasterfromerpext;
create function arms.updatedummymasterfromerpext(mastername text default null, centercode text default null, rollno text default null, section text default null,
    scrrollno text default null, gfname text default null, mothername text default null, goccupation text default null, dob
    text default null, address text default null, state text default null, phone text default null, otherphone text default
    null, mobile text default null, email text default null, category text default null, schoolname text default null,
    percentage text default null, bloodgroup text default null, userid text default null, password text default null,
    streamid text default null, batchid text default null, centrename text default null, remarks text default null,
    coursename text default null, centerid text default null, session text default null, coursesession text default null,
    classnbr text default null, stateid text default null, psid text default null, examtype text default null, masterfrom
    text default null, tid text default null)
returns void language plpgsql as $$
begin
    update arms.masterdetails m set "MASTERNAME" = $1::text, "CENTERCODE" = $2::text, "SECTION" = $4::text, "SCRROLLNO" = $5::text, "GFNAME" = $6::text,
    "MOTHERNAME" = $7::text, "GOCCUPATION" = $8::text, "DOB" = $9::text, "ADDRESS" = $10::text, "STATE" = $11::text, "PHONE"
    = $12::text, "OTHERPHONE" = $13::text, "MOBILE" = $14::text, "EMAIL" = $15::text, "CATEGORY" = $16::text, "SCHOOLNAME" =
    $17::text, "PERCENTAGE" = nullif($18,'')::numeric, "BLOODGROUP" = $19::text, "USERID" = $20::text, "PASSWORD" =
    $21::text, "STREAMID" = $22::text, "BATCHID" = $23::text, "CENTRENAME" = $24::text, "REMARKS" = $25::text, "COURSENAME"
    = $26::text, "CENTERID" = $27::text, "COURSESESSION" = $29::text, "STATEID" = $31::text, "PSID" = $32::text, "ExamType"
    = $33::text, "MasterFrom" = $34::text
    where m."TID" = $35 and m."ROLLNO" = $3;
    if not found then raise exception 'no master row for TID % and roll number %', $35, $3; end if;
end $$;
