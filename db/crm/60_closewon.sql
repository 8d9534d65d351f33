-- CRM area (ISalesForce): close-won deals (SaveStudentCloseWon, SaveStudentCloseWonByPassLMS): the deal records as they came,
-- the opportunity-to-scholarship links of a student, and the ERP's CRM-id tables read back by the Oracle stand-in (PostgreSQL dialect).
create schema if not exists sf;
create schema if not exists oracle;

-- [SF].[Sp_Insert_OpportunityData] @Opportunity, @Quote, @QuoteLine, @ScholarShip: the four levels of the deals, each a table-valued
-- parameter (the SQL Server stand-in hands each over as a JSON array of rows, columns in the order of the view model's properties);
-- each row is kept whole with its CRM id and its parent's id. Returns the number of rows stored.
create table if not exists sf.tbl_opportunitydata (id bigserial primary key, sfdc_opportunity_id varchar(50), account varchar(50),
    stagename varchar(100), data jsonb, created_on timestamp not null default localtimestamp);
create table if not exists sf.tbl_quotedata (id bigserial primary key, sfdc_quote_id varchar(50), opportunity varchar(50),
    data jsonb, created_on timestamp not null default localtimestamp);
create table if not exists sf.tbl_quotelinedata (id bigserial primary key, quotelineitem_sfdc_id varchar(50), quote varchar(50),
    data jsonb, created_on timestamp not null default localtimestamp);
create table if not exists sf.tbl_scholarshipdata (id bigserial primary key, scholarship_sfdc_id varchar(50), quote_line_item varchar(50),
    data jsonb, created_on timestamp not null default localtimestamp);
drop function if exists sf.sp_insert_opportunitydata;
create function sf.sp_insert_opportunitydata(opportunity jsonb default '[]', quote jsonb default '[]', quoteline jsonb default '[]', scholarship jsonb default '[]')
returns integer language plpgsql as $$
begin
    insert into sf.tbl_opportunitydata (sfdc_opportunity_id, account, stagename, data) select e->>0, e->>12, e->>6, e from jsonb_array_elements($1) e;
    insert into sf.tbl_quotedata (sfdc_quote_id, opportunity, data) select e->>0, e->>1, e from jsonb_array_elements($2) e;
    insert into sf.tbl_quotelinedata (quotelineitem_sfdc_id, quote, data) select e->>0, e->>9, e from jsonb_array_elements($3) e;
    insert into sf.tbl_scholarshipdata (scholarship_sfdc_id, quote_line_item, data) select e->>0, e->>11, e from jsonb_array_elements($4) e;
    return jsonb_array_length($1) + jsonb_array_length($2) + jsonb_array_length($3) + jsonb_array_length($4);
end $$;

-- SF.InsertTbl_Student_ID_Mapping_Opp opportunity, psid, quote, quote line, scholarship: one row per scholarship of the student's deal.
create table if not exists sf.tbl_student_id_mapping_opp (id bigserial primary key, sfopportunityid varchar(50), psid varchar(20),
    quoteid varchar(50), quotelineid varchar(50), scholarshipid varchar(50), created_on timestamp not null default localtimestamp);
drop function if exists sf.inserttbl_student_id_mapping_opp;
create function sf.inserttbl_student_id_mapping_opp(sfopportunityid text default null, psid text default null, quoteid text default null,
    quotelineid text default null, scholarshipid text default null)
returns bigint language plpgsql as $$
declare n bigint;
begin
    insert into sf.tbl_student_id_mapping_opp (sfopportunityid, psid, quoteid, quotelineid, scholarshipid) values ($1, $2, $3, $4, $5) returning id into n;
    return n;
end $$;

-- The ERP's students and opportunities by CRM id (PS_AES_SFDC_EMPL_T, PS_AES_SFDC_OPPR_T; the ANTHE admission reads them too) and
-- its class values (PS_AES_SFDC_CLS_TL).
create table if not exists oracle.ps_aes_sfdc_empl_t (aes_sfdc_empl_id varchar(50), aes_lms_id varchar(20), emplid varchar(20));
create table if not exists oracle.ps_aes_sfdc_oppr_t (aes_sfdc_empl_id varchar(50), aes_sfdc_oppr_id varchar(50), aes_lms_id varchar(20),
    emplid varchar(20), crse_id varchar(20), strm varchar(10));
create table if not exists oracle.ps_aes_sfdc_cls_tl (descr varchar(50), crse_attr_value varchar(20));
