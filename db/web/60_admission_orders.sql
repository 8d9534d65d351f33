-- Admission orders after the fee receipt (Iklt PostOrder's learning-platform mail) and the ACST order's exam code
-- (PostOrderForACST), PostgreSQL dialect.
create schema if not exists ixridor;
create schema if not exists oracle;

-- Mail templates read by [IxriDor].[Sp_GetExamtemplates] (table and function in db/crm/70_anthe_admission.sql): App.config
-- SFOfflineEmailkey / DLP / RCC name the learning-platform login mails that SendMailForDigitaloffline fills with {PSID},
-- {Password} (and {Name}).
insert into ixridor.tbl_mail_template values
    (31, 'Your Lorrinex Digital login: student id {PSID}, password {Password}'),
    (32, 'Dear {Name}, your Lorrinex Digital login: student id {PSID}, password {Password}'),
    (33, 'Your Lorrinex Digital classroom login: student id {PSID}, password {Password}')
on conflict (id) do nothing;

-- ERP (Oracle) view PS_AES_EXM_MAP_VW: the exam time code of a course's exam on a date, per campus, career, group,
-- class and term.
create table if not exists oracle.ps_aes_exm_map_vw (campus varchar(20), acad_career varchar(10), acad_group varchar(10),
    aes_class_cd varchar(20), strm varchar(10), crse_id varchar(20), exam_dt date, exam_time_code varchar(20));
