-- Provisional admissions pushed from ePMR with their payment lines, and the pick-up confirmations.
CREATE SCHEMA IF NOT EXISTS sysadm;
CREATE SCHEMA IF NOT EXISTS oracle;
CREATE TABLE IF NOT EXISTS sysadm.ps_aks_provisional (id serial PRIMARY KEY, pmrno varchar(30) UNIQUE, crscode varchar(20), name varchar(100),
    mobile varchar(15), state varchar(50), city varchar(50), stream varchar(50), email varchar(100), paymode varchar(30), paymodeno varchar(50),
    paymodedate varchar(30), bankname varchar(100), amount numeric(12,2), emplid varchar(11), usid varchar(30), created_dt timestamp,
    created_by varchar(50), deposited_date varchar(30), address varchar(300), foc char(1), refbookno varchar(30), refreceiptno varchar(30),
    centerid varchar(20), strm integer, pmrtype integer, paid_student_no varchar(10), free_student_no integer, sdid varchar(30),
    security_deposit varchar(10), cashier_office varchar(20), pickup_flag varchar(20), pickup_remarks varchar(500));
-- Ids start past the small numbers the caller reserves as answers (409 means "already pushed").
DO $$ BEGIN IF (SELECT last_value FROM sysadm.ps_aks_provisional_id_seq) < 100000 THEN
    PERFORM setval('sysadm.ps_aks_provisional_id_seq', 100000); END IF; END $$;
CREATE TABLE IF NOT EXISTS sysadm.ps_aks_provisional_pay (id serial PRIMARY KEY, pmrid integer, pmrno varchar(30), paymode varchar(30),
    paymodeno varchar(50), paymodedate varchar(30), bankname varchar(100), amount integer, transactionid varchar(50), voucherid varchar(30),
    transstatus varchar(30));
CREATE TABLE IF NOT EXISTS sysadm.ps_aks_pickup_conf (id serial PRIMARY KEY, pmrno varchar(30), remarks varchar(500), flag varchar(20),
    created_by varchar(50), created_dt timestamp, call_duration varchar(20), start_time varchar(30), end_time varchar(30), approval_dt varchar(30));

DROP FUNCTION IF EXISTS oracle.ps_aks_push_provisional, oracle.ps_aks_push_paymentdtl_app, oracle.ps_aks_pushpickup_confirmation;
-- Positional as the caller binds them; RtnPMRno, RtnProvisionalId and RtnStatus come back (a PMR number pushed twice
-- fails on the unique constraint).
CREATE FUNCTION oracle.ps_aks_push_provisional(in_pmrno text, crscode text, name text, mobileno text, state text, city text, stream text,
    email text, paymode text, paymodeno text, paymodedate text, bankname text, amount text, psid text, usid text, createddate text,
    createdby text, depositeddate text, address text, foc text, refbookno text, refreceiptno text, rtnpmrno text, rtnprovisionalid text,
    centerid text, term text, pmrtype text, paidstudentno text, freestudentno text, sdid text, securitydeposit text, cashieroffice text,
    rtnstatus text) RETURNS TABLE (rtnpmrno varchar, rtnprovisionalid integer, rtnstatus text) LANGUAGE sql AS $$
    INSERT INTO sysadm.ps_aks_provisional (pmrno, crscode, name, mobile, state, city, stream, email, paymode, paymodeno, paymodedate, bankname,
        amount, emplid, usid, created_dt, created_by, deposited_date, address, foc, refbookno, refreceiptno, centerid, strm, pmrtype,
        paid_student_no, free_student_no, sdid, security_deposit, cashier_office)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13::numeric, $14, $15, $16::timestamp, $17, $18, $19, $20, $21, $22,
        $25, $26::integer, $27::integer, $28, $29::integer, $30, $31, $32)
    RETURNING pmrno, id, 'Provisional admission ' || pmrno || ' saved' $$;
CREATE FUNCTION oracle.ps_aks_push_paymentdtl_app(pmrid text, pmrno text, paymode text, paymodeno text, paymodedate text, bankname text,
    amount text, transactionid text, voucherid text, transstatus text) RETURNS TABLE (id integer) LANGUAGE sql AS $$
    INSERT INTO sysadm.ps_aks_provisional_pay (pmrid, pmrno, paymode, paymodeno, paymodedate, bankname, amount, transactionid, voucherid, transstatus)
    SELECT $1::integer, $2, $3, $4, $5, $6, $7::integer, $8, $9, $10 FROM sysadm.ps_aks_provisional p WHERE p.id = $1::integer RETURNING id $$;
-- Records the pick-up call and sets the provisional admission's pick-up status; an unknown PMR number is an error.
CREATE FUNCTION oracle.ps_aks_pushpickup_confirmation(p_pmrno text, p_remarks text, p_flag text, p_createdby text, p_createddate text,
    p_callduration text, p_starttime text, p_endtime text, p_approvaldatetime text) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE sysadm.ps_aks_provisional SET pickup_flag = p_flag, pickup_remarks = p_remarks WHERE pmrno = p_pmrno;
    IF NOT FOUND THEN RAISE EXCEPTION 'unknown PMR number %', p_pmrno; END IF;
    INSERT INTO sysadm.ps_aks_pickup_conf (pmrno, remarks, flag, created_by, created_dt, call_duration, start_time, end_time, approval_dt)
    VALUES (p_pmrno, p_remarks, p_flag, p_createdby, p_createddate::timestamp, p_callduration, p_starttime, p_endtime, p_approvaldatetime)
    RETURNING id INTO n;
    RETURN n;
END $$;
