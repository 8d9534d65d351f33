-- Hosts of the IDorveFen (api/TB) and IEducatorcom (api/AE) jobs, PostgreSQL dialect.
-- ERP (Oracle) objects sit in schema public (on the Oracle stand-in's search path); SQL Server ones in ixridor.
create schema if not exists ixridor;

-- The literal token getRCC2 and ItutorForgetPassword's SMS send pass (Service1 getRCC2, DorveFen.ItutorForgetPassword);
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
