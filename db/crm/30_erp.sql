-- CRM area (ISalesForce): the ERP lookups the CRM asks for (concession categories, admission approval levels,
-- document status: Oracle stand-in, schema public) and the LMS user's default centre (PostgreSQL dialect).
create schema if not exists ixridor;

-- Concession categories open to a business unit / career / group / term.
create table if not exists public.ps_aes_concession_cat (
    business_unit varchar(10), acad_career varchar(10), acad_group varchar(10), strm varchar(10),
    category varchar(50), category_cd varchar(20), descr varchar(200), concession_pct numeric(5, 2));

-- [IxriDor].[Sp_ConcessionCategorySF] psid, bu, career, group, term (the LMS copy of the ERP categories).
drop function if exists ixridor.sp_concessioncategorysf;
create function ixridor.sp_concessioncategorysf(psid text default null, bu text default null, acad_career text default null,
    acad_group text default null, term text default null)
returns table (category varchar, category_cd varchar, descr varchar, concession_pct numeric) language plpgsql as $$
begin
    return query select c.category, c.category_cd, c.descr, c.concession_pct from public.ps_aes_concession_cat c
        where c.business_unit = $2 and c.acad_career = $3 and c.acad_group = $4 and c.strm = $5
        order by c.category_cd;
end $$;

-- ERP PS_AES_CONCESSIONCATEGORYSF(psid, career, bu, group, term, category, category_cd, P_RESULT): same, narrowed
-- to a category / code when given.
drop function if exists public.ps_aes_concessioncategorysf;
create function public.ps_aes_concessioncategorysf(p_psid text, p_career text, p_bu text, p_group text, p_term text,
    p_category text, p_category_cd text)
returns table (category varchar, category_cd varchar, descr varchar, concession_pct numeric) language plpgsql as $$
begin
    return query select c.category, c.category_cd, c.descr, c.concession_pct from public.ps_aes_concession_cat c
        where c.business_unit = p_bu and c.acad_career = p_career and c.acad_group = p_group and c.strm = p_term
          and (p_category is null or c.category = p_category) and (p_category_cd is null or c.category_cd = p_category_cd)
        order by c.category_cd;
end $$;

-- Admission approval levels by business unit and concession band (percent).
create table if not exists public.ps_aes_adm_approval (
    business_unit varchar(10), concession_from numeric(5, 2), concession_to numeric(5, 2), approval_level int, approver_role varchar(100));

-- ERP PS_AES_GETADMISSIONAPPROVAL(BUSINESSUNIT, CONCESSSION, P_RESULT): the levels that must approve the concession.
drop function if exists public.ps_aes_getadmissionapproval;
create function public.ps_aes_getadmissionapproval(p_bu text, p_concession text)
returns table (approval_level int, approver_role varchar) language plpgsql as $$
begin
    return query select a.approval_level, a.approver_role from public.ps_aes_adm_approval a
        where a.business_unit = p_bu and p_concession::numeric between a.concession_from and a.concession_to
        order by a.approval_level;
end $$;

-- Admission documents' status per student (EMPLID), course, business unit, year and application.
create table if not exists public.ps_aes_doc_status (
    emplid varchar(20), crse_id varchar(20), business_unit varchar(10), acad_year varchar(10), adm_appl_nbr varchar(20), doc_status varchar(50));

-- ERP PS_AES_GETDOCSTATUS(psid, crseid, Bu, year, APPLICATIONNO, P_RESULT): the application's document status.
drop function if exists public.ps_aes_getdocstatus;
create function public.ps_aes_getdocstatus(p_psid text, p_crseid text, p_bu text, p_year text, p_applicationno text)
returns table (doc_status varchar) language plpgsql as $$
begin
    return query select d.doc_status from public.ps_aes_doc_status d
        where d.emplid = p_psid and d.crse_id = p_crseid and d.business_unit = p_bu and d.acad_year = p_year and d.adm_appl_nbr = p_applicationno;
end $$;

-- [IxriDor].[Sp_GetUserDefaultCenter] userid: the LMS user's default centre(s).
create table if not exists ixridor.tbl_user_default_center (
    userid varchar(100), centerid varchar(20), centername varchar(200), business_unit varchar(10), isdefault boolean not null default true);

drop function if exists ixridor.sp_getuserdefaultcenter;
create function ixridor.sp_getuserdefaultcenter(userid text default null)
returns table (centerid varchar, centername varchar, business_unit varchar) language plpgsql as $$
begin
    return query select c.centerid, c.centername, c.business_unit from ixridor.tbl_user_default_center c
        where c.userid = sp_getuserdefaultcenter.userid and c.isdefault order by c.centerid;
end $$;
