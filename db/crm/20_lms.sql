-- CRM area (ISalesForce): student addresses, school master and the ERP's CRM lookup tables (PostgreSQL dialect).
create schema if not exists sf;
create schema if not exists lms;

-- ERP (Oracle stand-in, schema public) city / state / country masters with the CRM's ids.
create table if not exists public.ps_aes_sfdc_cntr_t (country varchar(10) primary key, aes_sfdc_country varchar(30));
create table if not exists public.ps_aes_sfdc_stat_t (country varchar(10), state varchar(10), aes_sfdc_state_id varchar(30), primary key (country, state));
create table if not exists public.ps_aes_sfdc_city_t (country varchar(10), state varchar(10), city varchar(50), aes_sfdc_id_city varchar(30) primary key);

-- SF.SP_Student_Address: a student's (SDID) address; returns the new address id.
create table if not exists sf.tbl_student_address (
    id bigserial primary key, sdid varchar(50), address1 varchar(500), address2 varchar(500), address_type varchar(50),
    city varchar(50), state varchar(50), country varchar(50), pincode varchar(20), created_on timestamp not null default localtimestamp);

drop function if exists sf.sp_student_address;
create function sf.sp_student_address(sdid text default null, address1 text default null, address2 text default null, address_type text default null, city text default null, state text default null, country text default null, pincode text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into sf.tbl_student_address (sdid, address1, address2, address_type, city, state, country, pincode)
    values (sdid, address1, address2, address_type, city, state, country, pincode) returning id into n;
    return n;
end $$;

-- [LMS].[SP_UpdateSchoolDetails]: adds or updates the school EXT_ORG_ID; @Message tells which.
create table if not exists lms.tbl_school (
    ext_org_id varchar(50) primary key, sschoolname varchar(300), fschoolname varchar(300), descrshort varchar(100),
    country varchar(50), city varchar(50), state varchar(50), address varchar(500), pincode varchar(20), taxpayer_id_no varchar(50),
    sfschoolid varchar(50), updatedby varchar(100), createdby varchar(100), updateddate timestamp, createddate timestamp);

drop function if exists lms.sp_updateschooldetails;
create function lms.sp_updateschooldetails(ext_org_id text default null, sschoolname text default null, fschoolname text default null, descrshort text default null, country text default null, city text default null, state text default null, address text default null, pincode text default null, taxpayer_id_no text default null, sfschoolid text default null, updatedby text default null, createdby text default null, updateddate timestamp default null, createddate timestamp default null, out message text)
language plpgsql as $$
begin
    update lms.tbl_school s set sschoolname = $2, fschoolname = $3, descrshort = $4, country = $5, city = $6, state = $7,
        address = $8, pincode = $9, taxpayer_id_no = $10, sfschoolid = $11, updatedby = $12, updateddate = $14
    where s.ext_org_id = $1;
    if found then message := 'Updated'; return; end if;
    insert into lms.tbl_school values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15);
    message := 'Inserted';
end $$;

-- LMS lead sources (campaigns); [SF].Sp_InsertCampaignBySaleForce adds or updates the CRM campaign and returns its source id.
create table if not exists lms.tbl_source (
    sourceid serial primary key, sourcename varchar(300), sourcetypeid varchar(20), createdsource varchar(50), isactive varchar(10),
    salesforceid varchar(50) unique, createddate varchar(50), status varchar(50), type varchar(100), budget varchar(50),
    actualbudget varchar(50), parentid varchar(50), startdate varchar(50), enddate varchar(50), discription text,
    branchmanagerplan varchar(200), updated_on timestamp);

drop function if exists sf.sp_insertcampaignbysaleforce;
create function sf.sp_insertcampaignbysaleforce(sourcename text default null, sourcetypeid text default null, createdsource text default null,
    isactive text default null, salesforceid text default null, createddate text default null, status text default null, type text default null,
    budget text default null, actualbudget text default null, parentid text default null, startdate text default null, enddate text default null,
    discription text default null, updateflag text default null, branchmanagerplan text default null)
returns integer language plpgsql as $$
declare n integer;
begin
    insert into lms.tbl_source (sourcename, sourcetypeid, createdsource, isactive, salesforceid, createddate, status, type, budget,
        actualbudget, parentid, startdate, enddate, discription, branchmanagerplan)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $16)
    on conflict on constraint tbl_source_salesforceid_key do update set sourcename = excluded.sourcename, sourcetypeid = excluded.sourcetypeid,
        createdsource = excluded.createdsource, isactive = excluded.isactive, status = excluded.status, type = excluded.type,
        budget = excluded.budget, actualbudget = excluded.actualbudget, parentid = excluded.parentid, startdate = excluded.startdate,
        enddate = excluded.enddate, discription = excluded.discription, branchmanagerplan = excluded.branchmanagerplan, updated_on = localtimestamp
    returning sourceid into n;
    return n;
end $$;
