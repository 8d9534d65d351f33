-- SQL Server ([IxriDor] schema) records the Iklt student-data jobs read: NEST students, exam results, exam registrations,
-- AIATS admit cards and ACST scores. Procedures are functions of the same name (the SQL Server stand-in maps @Param by name).
CREATE SCHEMA IF NOT EXISTS ixridor;

CREATE TABLE IF NOT EXISTS ixridor.tbl_nest_student (psid varchar(11), student_name varchar(100), mobile varchar(15), email varchar(100),
    course_id varchar(10), center_code varchar(20), created_on timestamp NOT NULL DEFAULT localtimestamp, updated_on timestamp);
CREATE TABLE IF NOT EXISTS ixridor.tbl_exam_result (psid varchar(11), exam_name varchar(100), exam_date date, marks numeric(6,2),
    max_marks numeric(6,2), exam_rank integer);
CREATE TABLE IF NOT EXISTS ixridor.tbl_exam_registration (psid varchar(11), exam_code varchar(20), exam_name varchar(100), exam_date date,
    center_name varchar(100), roll_no varchar(20));
CREATE TABLE IF NOT EXISTS ixridor.tbl_aiats_admitcard (psid varchar(11), roll_no varchar(20), student_name varchar(100), test_center varchar(100),
    center_address varchar(200), exam_date date, reporting_time varchar(10));
CREATE TABLE IF NOT EXISTS ixridor.tbl_acst_score (student_name varchar(100), mobile_no varchar(15), guardian_name varchar(100), dob date,
    roll_no varchar(20), score numeric(6,2), max_score numeric(6,2), acst_rank integer, scholarship_pct numeric(5,2));

DROP FUNCTION IF EXISTS ixridor.sp_getneststudent, ixridor.sp_updatedneststudent, ixridor.sp_getlastexamresult,
    ixridor.sp_galbelix_getexambypsid, ixridor.sp_getaiatsadmitcard, ixridor.usp_getstdacstscore;
-- Every NEST student / those updated in the last day.
CREATE FUNCTION ixridor.sp_getneststudent() RETURNS SETOF ixridor.tbl_nest_student LANGUAGE sql AS
$$ SELECT * FROM ixridor.tbl_nest_student ORDER BY created_on $$;
CREATE FUNCTION ixridor.sp_updatedneststudent() RETURNS SETOF ixridor.tbl_nest_student LANGUAGE sql AS
$$ SELECT * FROM ixridor.tbl_nest_student WHERE updated_on >= localtimestamp - interval '1 day' ORDER BY updated_on $$;
CREATE FUNCTION ixridor.sp_getlastexamresult(psid text) RETURNS SETOF ixridor.tbl_exam_result LANGUAGE sql AS
$$ SELECT * FROM ixridor.tbl_exam_result r WHERE r.psid = $1 ORDER BY r.exam_date DESC LIMIT 1 $$;
CREATE FUNCTION ixridor.sp_galbelix_getexambypsid(psid text) RETURNS SETOF ixridor.tbl_exam_registration LANGUAGE sql AS
$$ SELECT * FROM ixridor.tbl_exam_registration r WHERE r.psid = $1 ORDER BY r.exam_date $$;
CREATE FUNCTION ixridor.sp_getaiatsadmitcard(psid text) RETURNS SETOF ixridor.tbl_aiats_admitcard LANGUAGE sql AS
$$ SELECT * FROM ixridor.tbl_aiats_admitcard a WHERE a.psid = $1 ORDER BY a.exam_date $$;
-- The score of the student with this name, mobile, guardian, date of birth (dd-mm-yyyy, / or . allowed) and roll number.
CREATE FUNCTION ixridor.usp_getstdacstscore(studentname text, mobileno text, gaurdianname text, dob text, rollno text)
RETURNS SETOF ixridor.tbl_acst_score LANGUAGE sql AS $$
    SELECT * FROM ixridor.tbl_acst_score s WHERE upper(s.student_name) = upper($1) AND s.mobile_no = $2 AND upper(s.guardian_name) = upper($3)
       AND s.dob = to_date(translate($4, '/.', '--'), 'DD-MM-YYYY') AND s.roll_no = $5 $$;
