-- The ERP (Oracle) records the Iklt jobs read and write, in PostgreSQL's dialect: plain tables in schema sysadm and
-- the PS_* procedures as functions in schema oracle (the Oracle client stand-in searches oracle, public). Each
-- procedure's P_RESULT ref cursor is the function's result rows; IN parameters come by position, '' as NULL.
CREATE SCHEMA IF NOT EXISTS sysadm;
CREATE SCHEMA IF NOT EXISTS oracle;

CREATE TABLE IF NOT EXISTS sysadm.ps_aes_student (emplid varchar(11) PRIMARY KEY, name varchar(100), guardian_name varchar(100),
    birthdate date, mobile varchar(15), email varchar(100), pwd varchar(100));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_enrl (emplid varchar(11), business_unit varchar(10), acad_career varchar(10),
    crse_id varchar(10), strm varchar(4), status char(1) DEFAULT 'A');                      -- A active, C completed
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_stdnt_fee (emplid varchar(11), business_unit varchar(10), crse_id varchar(10),
    strm varchar(4), item_type varchar(20), descr varchar(100), orig_due_date date, amount numeric(12,2), paid numeric(12,2) DEFAULT 0);
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_conc (business_unit varchar(10), acad_career varchar(10), acad_group varchar(10),
    strm varchar(4), crse_id varchar(10), category varchar(50), category_cd varchar(20), sub_category varchar(50),
    sub_sub_category varchar(50), descr varchar(100), conc_pct numeric(5,2), ex_student char(1) DEFAULT 'N', emplid varchar(11));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_web_receipt (emplid varchar(11), crse_id varchar(10), strm varchar(4), appl_nbr varchar(20),
    receipt_nbr varchar(20), receipt_dt date, item_type varchar(20), descr varchar(100), amount numeric(12,2));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_timetable (business_unit varchar(10), crse_id varchar(10), class_date date,
    start_time varchar(5), end_time varchar(5), subject varchar(50), faculty varchar(100));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_attendance (emplid varchar(11), crse_id varchar(10), class_date date, subject varchar(50), status char(1));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_test_sched (business_unit varchar(10), crse_id varchar(10), strm varchar(4),
    test_date date, test_code varchar(20), test_name varchar(100));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_crse_fee (business_unit varchar(10), acad_career varchar(10), acad_group varchar(10),
    crse_id varchar(10), parent_crse_id varchar(10), strm varchar(4), crse_attr_value varchar(30), class varchar(10), year varchar(4),
    descr varchar(100), campus varchar(20), centername varchar(100), centertype varchar(20), crse_offer_nbr integer DEFAULT 1,
    eff_status char(1) DEFAULT 'A', start_date date, end_date date, aes_course_tenure varchar(10), lastupddttm timestamp DEFAULT localtimestamp,
    item_type varchar(20), item_type_title varchar(100), orig_due_date date, base numeric(12,2), stax numeric(12,2));
-- Concessions asked for one price check (ErpData.SaveCourseFeeByBatchId inserts with unqualified SQL text).
CREATE TABLE IF NOT EXISTS oracle.aes_conc_pricebreakuptmp (batchid varchar(50), category_v varchar(50), sub_category varchar(50),
    sub_sub_category varchar(50), percentage_v numeric(5,2), createddate date);

-- Reloads cleanly: this file's functions are dropped first (their result columns may change).
DO $$ DECLARE f text; BEGIN
    FOR f IN SELECT p.oid::regprocedure FROM pg_proc p WHERE p.pronamespace = 'oracle'::regnamespace AND p.proname = ANY (ARRAY['ps_aes_attendance_kel', 'ps_aes_conc_all', 'ps_aes_conc_ex_garvonix', 'ps_aes_conc_rows', 'ps_aes_concessioncategory_web', 'ps_aes_concessioncategoryweb', 'ps_aes_fee_outstand_psid', 'ps_aes_fee_outstand_psid_kel', 'ps_aes_fee_outstand_psid_qr', 'ps_aes_feeout_date', 'ps_aes_feeout_psid_kel', 'ps_aes_getactivestudent_kel', 'ps_aes_getmobile_kel', 'ps_aes_timetable_kel', 'ps_aes_upcomingtest_kel', 'ps_aes_weborder_kel', 'ps_aes_webrecpt_kel', 'ps_aks_reset_pwd', 'ps_aks_validate_pwd', 'ps_aks_validpwd_getdetails', 'ps_checkcourseprice', 'ps_checkcoursepricewithconc', 'ps_validatepsid']) LOOP
        EXECUTE 'DROP FUNCTION ' || f || ' CASCADE'; END LOOP; END $$;

-- Passwords.
CREATE FUNCTION oracle.ps_aks_validate_pwd(psid text, pwd text) RETURNS TABLE (emplid varchar) LANGUAGE sql AS
$$ SELECT s.emplid FROM sysadm.ps_aes_student s WHERE s.emplid = $1 AND s.pwd = $2 $$;
CREATE FUNCTION oracle.ps_aks_validpwd_getdetails(psid text, pwd text) RETURNS TABLE (emplid varchar, name varchar, valid text)
LANGUAGE sql AS $$ SELECT s.emplid, s.name, 'True' FROM sysadm.ps_aes_student s WHERE s.emplid = $1 AND s.pwd = $2 $$;
CREATE FUNCTION oracle.ps_aks_reset_pwd(psid text, pwd text) RETURNS TABLE (emplid varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF coalesce(pwd, '') = '' THEN RAISE EXCEPTION 'empty password'; END IF;
    RETURN QUERY UPDATE sysadm.ps_aes_student s SET pwd = $2 WHERE s.emplid = $1 RETURNING s.emplid;
    IF NOT FOUND THEN RAISE EXCEPTION 'no student %', psid; END IF;
END $$;
-- PSID from name, mobile, guardian and date of birth (dd-mm-yyyy).
CREATE FUNCTION oracle.ps_validatepsid(studentname text, mobilenumber text, guardianname text, dob text)
RETURNS TABLE (emplid varchar, name varchar) LANGUAGE sql AS $$
    SELECT s.emplid, s.name FROM sysadm.ps_aes_student s WHERE upper(s.name) = upper($1) AND s.mobile = $2
       AND upper(s.guardian_name) = upper($3) AND s.birthdate = to_date($4, 'DD-MM-YYYY') $$;

-- Outstanding fees: each unpaid item, per course, or the first due date.
CREATE FUNCTION oracle.ps_aes_fee_outstand_psid(psid text) RETURNS TABLE (emplid varchar, business_unit varchar, crse_id varchar,
    strm varchar, item_type varchar, descr varchar, orig_due_date date, amount numeric, paid numeric, outstanding numeric) LANGUAGE sql AS $$
    SELECT f.emplid, f.business_unit, f.crse_id, f.strm, f.item_type, f.descr, f.orig_due_date, f.amount, f.paid, f.amount - f.paid
    FROM sysadm.ps_aes_stdnt_fee f WHERE f.emplid = $1 AND f.amount > f.paid ORDER BY f.orig_due_date $$;
CREATE FUNCTION oracle.ps_aes_fee_outstand_psid_kel(psid text, courseid text) RETURNS TABLE (emplid varchar, business_unit varchar,
    crse_id varchar, strm varchar, item_type varchar, descr varchar, orig_due_date date, amount numeric, paid numeric, outstanding numeric)
LANGUAGE sql AS $$ SELECT * FROM oracle.ps_aes_fee_outstand_psid($1) o WHERE o.crse_id = $2 $$;
CREATE FUNCTION oracle.ps_aes_feeout_psid_kel(psid text) RETURNS TABLE (emplid varchar, crse_id varchar, strm varchar,
    outstanding numeric, next_due_date date) LANGUAGE sql AS $$
    SELECT o.emplid, o.crse_id, o.strm, sum(o.outstanding), min(o.orig_due_date) FROM oracle.ps_aes_fee_outstand_psid($1) o
    GROUP BY o.emplid, o.crse_id, o.strm ORDER BY 2 $$;
CREATE FUNCTION oracle.ps_aes_feeout_date(psid text, courseid text, term text) RETURNS TABLE (orig_due_date date, outstanding numeric)
LANGUAGE sql AS $$ SELECT min(o.orig_due_date), sum(o.outstanding) FROM oracle.ps_aes_fee_outstand_psid($1) o
    WHERE o.crse_id = $2 AND o.strm = $3 HAVING count(*) > 0 $$;
-- QR search by PSID or MOBILE; with nothing outstanding the caller asks PS_AES_GETMOBILE_KEL for the student.
CREATE FUNCTION oracle.ps_aes_fee_outstand_psid_qr(searchtype text, searchvalue text) RETURNS TABLE (emplid varchar, name varchar,
    mobile varchar, crse_id varchar, strm varchar, item_type varchar, descr varchar, orig_due_date date, outstanding numeric) LANGUAGE sql AS $$
    SELECT s.emplid, s.name, s.mobile, o.crse_id, o.strm, o.item_type, o.descr, o.orig_due_date, o.outstanding
    FROM sysadm.ps_aes_student s, oracle.ps_aes_fee_outstand_psid(s.emplid) o
    WHERE CASE upper($1) WHEN 'MOBILE' THEN s.mobile ELSE s.emplid END = $2 $$;
CREATE FUNCTION oracle.ps_aes_getmobile_kel(psid text) RETURNS TABLE (emplid varchar, name varchar, mobile varchar) LANGUAGE sql AS
$$ SELECT s.emplid, s.name, s.mobile FROM sysadm.ps_aes_student s WHERE $1 IN (s.emplid, s.mobile) $$;

-- Concession categories. Ex-student concessions only for a PSID enrolled in an earlier term.
CREATE FUNCTION oracle.ps_aes_conc_rows(psid text, career text, bu text, term text, crse text)
RETURNS SETOF sysadm.ps_aes_conc LANGUAGE sql AS $$
    SELECT c.* FROM sysadm.ps_aes_conc c WHERE c.acad_career = $2 AND c.business_unit = $3 AND c.strm = $4
       AND ($5 IS NULL OR c.crse_id IS NULL OR c.crse_id = $5) AND (c.emplid IS NULL OR c.emplid = $1)
       AND (c.ex_student = 'N' OR EXISTS (SELECT 1 FROM sysadm.ps_aes_enrl e WHERE e.emplid = $1 AND e.strm < $4)) $$;
CREATE FUNCTION oracle.ps_aes_concessioncategoryweb(psid text, acad_career text, bu text, acad_group text, term text,
    category text, category_cd text) RETURNS TABLE (category varchar, category_cd varchar, descr varchar, conc_pct numeric) LANGUAGE sql AS $$
    SELECT c.category, c.category_cd, c.descr, c.conc_pct FROM oracle.ps_aes_conc_rows($1, $2, $3, $5, NULL) c
    WHERE c.ex_student = 'N' AND ($4 IS NULL OR c.acad_group = $4) AND ($6 IS NULL OR c.category = $6) AND ($7 IS NULL OR c.category_cd = $7) $$;
CREATE FUNCTION oracle.ps_aes_concessioncategory_web(p_psid text, p_acad_career text, p_bu text, p_term text, p_crse_id text)
RETURNS TABLE (category varchar, sub_category varchar, sub_sub_category varchar, descr varchar, conc_pct numeric) LANGUAGE sql AS $$
    SELECT c.category, c.sub_category, c.sub_sub_category, c.descr, c.conc_pct FROM oracle.ps_aes_conc_rows($1, $2, $3, $4, $5) c
    WHERE c.ex_student = 'N' $$;
CREATE FUNCTION oracle.ps_aes_conc_ex_garvonix(p_psid text, p_acad_career text, p_bu text, p_strm text, p_crse_id text)
RETURNS TABLE (category varchar, sub_category varchar, descr varchar, conc_pct numeric) LANGUAGE sql AS $$
    SELECT c.category, c.sub_category, c.descr, c.conc_pct FROM oracle.ps_aes_conc_rows($1, $2, $3, $4, $5) c WHERE c.ex_student = 'Y' $$;
CREATE FUNCTION oracle.ps_aes_conc_all(p_psid text, p_acad_career text, p_bu text, p_strm text, p_crse_id text,
    p_subcategory text, p_subsubcategory text) RETURNS TABLE (category varchar, sub_category varchar, sub_sub_category varchar,
    descr varchar, conc_pct numeric, ex_student char) LANGUAGE sql AS $$
    SELECT c.category, c.sub_category, c.sub_sub_category, c.descr, c.conc_pct, c.ex_student FROM oracle.ps_aes_conc_rows($1, $2, $3, $4, $5) c
    WHERE ($6 IS NULL OR c.sub_category = $6) AND ($7 IS NULL OR c.sub_sub_category = $7) $$;

-- Website orders and receipts.
CREATE FUNCTION oracle.ps_aes_weborder_kel(psid text) RETURNS TABLE (emplid varchar, crse_id varchar, strm varchar,
    appl_nbr varchar, receipts bigint, amount numeric, last_receipt_dt date) LANGUAGE sql AS $$
    SELECT r.emplid, r.crse_id, r.strm, r.appl_nbr, count(*), sum(r.amount), max(r.receipt_dt) FROM sysadm.ps_aes_web_receipt r
    WHERE r.emplid = $1 GROUP BY 1, 2, 3, 4 ORDER BY 7 DESC $$;
CREATE FUNCTION oracle.ps_aes_webrecpt_kel(psid text, crseid text, strm text, applno text) RETURNS TABLE (receipt_nbr varchar,
    receipt_dt date, item_type varchar, descr varchar, amount numeric) LANGUAGE sql AS $$
    SELECT r.receipt_nbr, r.receipt_dt, r.item_type, r.descr, r.amount FROM sysadm.ps_aes_web_receipt r
    WHERE r.emplid = $1 AND r.crse_id = $2 AND r.strm = $3 AND r.appl_nbr = $4 ORDER BY 1 $$;

-- Academics: the active enrolment, its timetable, attendance and tests (dates dd/mm/yy, tests by timestamp).
CREATE FUNCTION oracle.ps_aes_getactivestudent_kel(psid text) RETURNS TABLE (crseid varchar, bu varchar, strm varchar) LANGUAGE sql AS
$$ SELECT e.crse_id, e.business_unit, e.strm FROM sysadm.ps_aes_enrl e WHERE e.emplid = $1 AND e.status = 'A' ORDER BY e.strm DESC $$;
CREATE FUNCTION oracle.ps_aes_timetable_kel(psid text, bu text, courseid text, fromdate text, todate text)
RETURNS TABLE (class_date date, start_time varchar, end_time varchar, subject varchar, faculty varchar) LANGUAGE sql AS $$
    SELECT t.class_date, t.start_time, t.end_time, t.subject, t.faculty FROM sysadm.ps_aes_timetable t
    WHERE t.business_unit = $2 AND t.crse_id = $3 AND t.class_date BETWEEN to_date($4, 'DD/MM/YY') AND to_date($5, 'DD/MM/YY')
      AND EXISTS (SELECT 1 FROM sysadm.ps_aes_enrl e WHERE e.emplid = $1 AND e.business_unit = $2 AND e.crse_id = $3 AND e.status = 'A')
    ORDER BY 1, 2 $$;
CREATE FUNCTION oracle.ps_aes_attendance_kel(psid text, bu text, courseid text, fromdate text, todate text)
RETURNS TABLE (class_date date, subject varchar, status char) LANGUAGE sql AS $$
    SELECT a.class_date, a.subject, a.status FROM sysadm.ps_aes_attendance a
    WHERE a.emplid = $1 AND a.crse_id = $3 AND a.class_date BETWEEN to_date($4, 'DD/MM/YY') AND to_date($5, 'DD/MM/YY') ORDER BY 1 $$;
CREATE FUNCTION oracle.ps_aes_upcomingtest_kel(psid text, bu text, courseid text, term text, fromdate text, todate text)
RETURNS TABLE (test_date date, test_code varchar, test_name varchar) LANGUAGE sql AS $$
    SELECT t.test_date, t.test_code, t.test_name FROM sysadm.ps_aes_test_sched t
    WHERE t.business_unit = $2 AND t.crse_id = $3 AND ($4 IS NULL OR t.strm = $4)
      AND t.test_date BETWEEN $5::timestamp::date AND $6::timestamp::date ORDER BY 1 $$;

-- Course price: the course's fee items and those of its security course (crse_id 3...), with concession when a batch is given.
CREATE FUNCTION oracle.ps_checkcoursepricewithconc(batchid text, p_buunitid text, p_acadcarrier text, p_crseid text, p_term text)
RETURNS TABLE (acad_career varchar, acad_group varchar, crse_attr_value varchar, class varchar, year varchar, crse_id varchar, descr varchar,
    campus varchar, centername varchar, centertype varchar, business_unit varchar, crse_offer_nbr integer, eff_status char, amount numeric,
    amount_total numeric, start_date date, end_date date, aes_course_tenure varchar, lastupddttm timestamp, item_type varchar,
    item_type_title varchar, orig_due_date date, base numeric, stax numeric, total numeric, "BASE_AFTER_CON" numeric, "TAX_AFTER_CON" numeric,
    "TOTAL_AFTER_CON" numeric, "CONCESSION" numeric, "CONCESSION_PERC" numeric, "Remarks" text) LANGUAGE sql AS $$
    WITH c AS (SELECT least(coalesce(sum(t.percentage_v), 0), 100) AS pct, string_agg(t.category_v, ', ') AS remarks
               FROM oracle.aes_conc_pricebreakuptmp t WHERE t.batchid = $1),
         f AS (SELECT f.*, CASE WHEN f.crse_id LIKE '3%' THEN 0 ELSE c.pct END AS pct, c.remarks FROM sysadm.ps_aes_crse_fee f, c
               WHERE f.business_unit = $2 AND f.acad_career = $3 AND f.strm = $5 AND $4 IN (f.crse_id, f.parent_crse_id))
    SELECT f.acad_career, f.acad_group, f.crse_attr_value, f.class, f.year, f.crse_id, f.descr, f.campus, f.centername, f.centertype,
        f.business_unit, f.crse_offer_nbr, f.eff_status, sum(f.base) OVER w, sum(f.base + f.stax) OVER w, f.start_date, f.end_date,
        f.aes_course_tenure, f.lastupddttm, f.item_type, f.item_type_title, f.orig_due_date, f.base, f.stax, f.base + f.stax,
        round(f.base * (100 - f.pct) / 100, 2), round(f.stax * (100 - f.pct) / 100, 2), round((f.base + f.stax) * (100 - f.pct) / 100, 2),
        f.base - round(f.base * (100 - f.pct) / 100, 2), f.pct, CASE WHEN f.pct > 0 THEN f.remarks ELSE '' END
    FROM f WINDOW w AS (PARTITION BY f.crse_id) ORDER BY f.crse_id LIKE '3%', f.orig_due_date $$;
CREATE FUNCTION oracle.ps_checkcourseprice(p_buunitid text, p_acadcarrier text, p_crseid text, p_term text)
RETURNS TABLE (acad_career varchar, acad_group varchar, crse_attr_value varchar, class varchar, year varchar, crse_id varchar, descr varchar,
    campus varchar, centername varchar, centertype varchar, business_unit varchar, crse_offer_nbr integer, eff_status char, amount numeric,
    amount_total numeric, start_date date, end_date date, aes_course_tenure varchar, lastupddttm timestamp, item_type varchar,
    item_type_title varchar, orig_due_date date, base numeric, stax numeric, total numeric) LANGUAGE sql AS $$
    SELECT p.acad_career, p.acad_group, p.crse_attr_value, p.class, p.year, p.crse_id, p.descr, p.campus, p.centername, p.centertype,
        p.business_unit, p.crse_offer_nbr, p.eff_status, p.amount, p.amount_total, p.start_date, p.end_date, p.aes_course_tenure,
        p.lastupddttm, p.item_type, p.item_type_title, p.orig_due_date, p.base, p.stax, p.total
    FROM oracle.ps_checkcoursepricewithconc(NULL, $1, $2, $3, $4) p $$;
