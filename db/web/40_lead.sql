-- Website enquiry (Iklt SaveStudentWebsiteUTM): the ERP course lookups, the LMS stream-course map and the LMS inquiry
-- insert of the website (PostgreSQL dialect). The LMS student table and [LMS].[InsertLMSRecordAPI]/[AddUTMS] are in db/dorvefen.
create schema if not exists sysadm;
create schema if not exists lms;
create schema if not exists dbo;

-- ERP course views (SYSADM.PS_AES_SFDC_CRSE_V / _ALL_V): career, course attribute and group of a course in a term and campus.
create table if not exists sysadm.ps_aes_sfdc_crse_v (year varchar(10), campus varchar(20), crse_id varchar(20), acad_career varchar(20),
    descr10 varchar(50), acad_group varchar(10), primary key (year, campus, crse_id));
create table if not exists sysadm.ps_aes_sfdc_crse_all_v (year varchar(10), campus varchar(20), crse_id varchar(20), acad_career varchar(20),
    crse_aattr_value varchar(50), acad_group varchar(10), primary key (year, campus, crse_id));

-- LMS stream-course master id of a career, term, stream and course type (dbo.tbl_StreamCrsmasterID).
create table if not exists dbo.tbl_streamcrsmasterid (streamcrsmasterid int not null, acadcarrier varchar(20), term varchar(10),
    stream varchar(50), coursetype varchar(50), primary key (acadcarrier, term, stream, coursetype));

-- [LMS].[InsertLMSRecordAPI_Pririro]: the website's inquiry, saved as [LMS].[InsertLMSRecordAPI] saves one (same outputs).
drop function if exists lms.insertlmsrecordapi_pririro;
create function lms.insertlmsrecordapi_pririro(inquirytypeid text default null, source text default null, firstname text default null,
    lastname text default null, dob text default null, gender text default null, gfname text default null, goccupation text default null,
    mothername text default null, address text default null, city text default null, state text default null, phone text default null,
    email text default null, mobile text default null, aflag text default null, createdby text default null, category text default null,
    phoneother text default null, schoolname text default null, lastpercentage text default null, lastgrade text default null,
    classstudying text default null, imagefilepath text default null, parentsalutation text default null, edusession text default null,
    ipaddress text default null, almscreatedby text default null, stream text default null, courseheadtypeid text default null,
    coursetypeid text default null, center text default null, inquirytype text default null, inquirydate text default null,
    inquirystatus text default null, acstscholarshippercentage text default null, concpercentageoffered text default null,
    mktperson text default null, regdone text default null, remarks text default null, followupdate text default null,
    utmsource text default null, term text default null, courseid text default null, sources text default null, usids text default null,
    out usid text, out sdid text, out campusid text, out return_message text)
language plpgsql as $$
begin
    select r.usid, r.sdid, r.campusid, r.return_message into usid, sdid, campusid, return_message
    from lms.insertlmsrecordapi(inquirytypeid => $1, source => $2, firstname => $3, lastname => $4, dob => $5, gender => $6, gfname => $7,
        goccupation => $8, mothername => $9, address => $10, city => $11, state => $12, phone => $13, email => $14, mobile => $15, aflag => $16,
        createdby => $17, category => $18, phoneother => $19, schoolname => $20, lastpercentage => $21, lastgrade => $22, classstudying => $23,
        imagefilepath => $24, parentsalutation => $25, edusession => $26, ipaddress => $27, almscreatedby => $28, stream => $29,
        courseheadtypeid => $30, coursetypeid => $31, center => $32, inquirytype => $33, inquirydate => $34, inquirystatus => $35,
        acstscholarshippercentage => $36, concpercentageoffered => $37, mktperson => $38, regdone => $39, remarks => $40, followupdate => $41,
        utmsource => $42, term => $43, courseid => $44) r;
end $$;
