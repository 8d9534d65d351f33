-- Website enquiry (Iklt SaveStudentWebsiteUTM), its CRM step (PririroBL.SalesForce / Saleforceapicall): the lead priority and
-- campaign of a website course, the student's CRM ids, the opportunity and remark call logs, and the ERP course of App.config's
-- ErpCourse (PostgreSQL dialect).
create schema if not exists dbo;
create schema if not exists sf;

-- dbo.tbl_MitevikSource: lead priority and campaign of a course, website source, term and career (PririroDR.GetLeadCampaignSF).
create table if not exists dbo.tbl_miteviksource (courseid varchar(20), sourcename varchar(100), term varchar(10), acadcarrier varchar(20),
    priority varchar(10), campaign varchar(50));

-- [SF].[GetStudentSFID] @usid, @sdid: the student's CRM id rows (table in db/crm/10_sf.sql), latest first.
create or replace function sf.getstudentsfid(text, text)
returns table (usid varchar, sdid varchar, sfleadid varchar, sfaccountid varchar, sfopportunityid varchar) language plpgsql as $$
begin
    return query select m.usid, m.sdid, m.sfleadid, m.sfaccountid, m.sfopportunityid from sf.tbl_student_id_mapping_master m
        where m.usid = $1 and m.sdid = $2 order by m.id desc;
end $$;

-- [SF].USP_InsertSaleForceOpportunityLog / SF.USP_SaleForceRemarksLog: the CRM opportunity and remark calls and their answers.
create table if not exists sf.tbl_saleforce_opportunity_log (id bigserial primary key, sdid bigint, requeststring text, responsestring text,
    createdby varchar(100), created_on timestamp not null default localtimestamp);
create or replace function sf.usp_insertsaleforceopportunitylog(sdid bigint, requeststring text default null, responsestring text default null, createdby text default null)
returns void language plpgsql as $$
begin
    insert into sf.tbl_saleforce_opportunity_log (sdid, requeststring, responsestring, createdby) values ($1, $2, $3, $4);
end $$;
create table if not exists sf.tbl_saleforce_remarks_log (id bigserial primary key, sdid varchar(20), requeststring text, responsestring text,
    createdby varchar(100), created_on timestamp not null default localtimestamp);
create or replace function sf.usp_saleforceremarkslog(sdid text, requeststring text default null, responsestring text default null, createdby text default null)
returns void language plpgsql as $$
begin
    insert into sf.tbl_saleforce_remarks_log (sdid, requeststring, responsestring, createdby) values ($1, $2, $3, $4);
end $$;

-- App.config ErpCourse: the ERP course website leads are mapped to (ERP course and its CRM id, table in db/crm/50_lead.sql).
insert into public.ps_aes_sfdc_crse_v (crse_id, descr10, aes_sfdc_crse_id)
select '711021', 'XI-MED', 'a0C711021' where not exists (select 1 from public.ps_aes_sfdc_crse_v where crse_id = '711021');
