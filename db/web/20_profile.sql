-- Student profile from the website (Iklt ProfileUpdation): the LMS profile, the student's CRM ids,
-- and the ERP's CRM-id lookups it reads (PostgreSQL dialect).
create schema if not exists ixridor;
create schema if not exists dbo;
create schema if not exists sf;

-- [IxriDor].[ProfileUpdateLMS] @FirstName..@CountryCode: one profile per student (USID, SDID), replaced on each update.
create table if not exists ixridor.tbl_student_profile (
    usid varchar(50), sdid varchar(50), psid varchar(50), firstname varchar(200), lastname varchar(200), dob timestamp, gender varchar(10),
    gfname varchar(200), goccupation varchar(200), mothername varchar(200), moccupation varchar(200), nationality varchar(100), category varchar(100),
    bloodgroup varchar(20), address varchar(1000), state varchar(100), city varchar(100), landmark varchar(200), pincode varchar(20),
    schoolname varchar(500), marksgradeobtained text, eligibilityscholarship varchar(200), ifaakashianpsid varchar(50), promo varchar(100),
    medium varchar(100), mocktype varchar(100), rollno varchar(100), email varchar(200), mobile varchar(50), countrycode varchar(10),
    updated_on timestamp not null default localtimestamp, primary key (usid, sdid));
drop function if exists ixridor.profileupdatelms;
create function ixridor.profileupdatelms(firstname text default null, lastname text default null, dob timestamp default null, gender text default null, gfname text default null, goccupation text default null,
    mothername text default null, moccupation text default null, nationality text default null, category text default null, bloodgroup text default null, address text default null, state text default null, city text default null, landmark text default null,
    pincode text default null, schoolname text default null, marksgradeobtained text default null, eligibilityscholarship text default null, ifaakashianpsid text default null, promo text default null, medium text default null,
    mocktype text default null, rollno text default null, usid text default null, sdid text default null, psid text default null, email text default null, mobile text default null, countrycode text default null)
returns void language plpgsql as $$
begin
    if coalesce(usid, '') = '' or coalesce(sdid, '') = '' then raise exception 'USID and SDID are required'; end if;
    delete from ixridor.tbl_student_profile p where p.usid = $25 and p.sdid = $26;
    insert into ixridor.tbl_student_profile (firstname, lastname, dob, gender, gfname, goccupation, mothername, moccupation, nationality, category,
        bloodgroup, address, state, city, landmark, pincode, schoolname, marksgradeobtained, eligibilityscholarship, ifaakashianpsid, promo, medium,
        mocktype, rollno, usid, sdid, psid, email, mobile, countrycode)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30);
end $$;

-- [IxriDor].[GetLeadAndOpportunityID] 'usid','sdid','psid': the student's CRM ids (latest mapping row).
create or replace function ixridor.getleadandopportunityid(usid text, sdid text, psid text default '')
returns table (SFAccountId varchar, SFOpportunityId varchar, SFLeadId varchar) language plpgsql as $$
begin
    return query select m.sfaccountid, m.sfopportunityid, m.sfleadid from sf.tbl_student_id_mapping_master m
        where m.usid = $1 and m.sdid = $2 or coalesce($3, '') <> '' and m.psid = $3 order by m.id desc limit 1;
end $$;

-- ERP views of the CRM ids of states and countries (over the ERP tables in db/crm), and the LMS city master.
create or replace view public.ps_aes_sfdc_stat_v as select country, state, aes_sfdc_state_id from public.ps_aes_sfdc_stat_t;
create or replace view public.ps_aes_sfdc_cntr_v as select country, country as descr, aes_sfdc_country from public.ps_aes_sfdc_cntr_t;
create or replace view dbo.tbl_citynew as select city, state, aes_sfdc_id_city as saleforceid from public.ps_aes_sfdc_city_t;
