-- Online payments of outstanding fees: the ERP's transaction header and instalment rows, the status update
-- from the gateway, the master setup flag that allows a receipt, and the SQL Server voucher log ([dbo].[Sp_Vocuher_log]).
CREATE SCHEMA IF NOT EXISTS sysadm;
CREATE SCHEMA IF NOT EXISTS oracle;
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE TABLE IF NOT EXISTS sysadm.ps_aks_online_tran (id serial PRIMARY KEY, userid varchar(50), first_name varchar(100), last_name varchar(100),
    email varchar(100), voucherid varchar(30), tran_amount numeric(12,2), centerid varchar(20), course_name varchar(100), source varchar(30),
    regno varchar(30), usid varchar(30), install_detail varchar(200), emplid varchar(11), strm varchar(4), crse_id varchar(10),
    status varchar(50) DEFAULT 'Pending', transaction_id varchar(50), created_on timestamp DEFAULT localtimestamp, updated_on timestamp);
CREATE TABLE IF NOT EXISTS sysadm.ps_aks_online_tran_inst (id serial PRIMARY KEY, ot_id integer, voucherid varchar(30), install_detail varchar(200),
    item_type varchar(30), cashier_office varchar(20), amount numeric(12,2));
CREATE TABLE IF NOT EXISTS sysadm.ps_aes_master_stup (centerid varchar(20) PRIMARY KEY, aes_flag char(1));   -- Y: receipts raised online
CREATE TABLE IF NOT EXISTS dbo.tbl_voucher_log (id bigserial PRIMARY KEY, voucherid varchar(50), paymentstatus varchar(200), log text,
    created_on timestamp DEFAULT localtimestamp);

DROP FUNCTION IF EXISTS oracle.ps_usp_save_onlinetranwebnew, oracle.ps_usp_save_onlinetraninst, oracle.ps_aks_update_trans_mob,
    oracle.ps_aks_getps_aes_master_stup, dbo.sp_vocuher_log;
CREATE FUNCTION oracle.ps_usp_save_onlinetranwebnew(userid text, firstname text, lastname text, email text, voucherid text, transactionamount text,
    centerid text, coursename text, source text, regno text, usid text, installmentdetail text, psempid text, strm text, courseid text)
RETURNS TABLE (id integer) LANGUAGE sql AS $$
    INSERT INTO sysadm.ps_aks_online_tran (userid, first_name, last_name, email, voucherid, tran_amount, centerid, course_name, source, regno, usid,
        install_detail, emplid, strm, crse_id) VALUES ($1, $2, $3, $4, $5, $6::numeric, $7, $8, $9, $10, $11, $12, $13, $14, $15) RETURNING id $$;
CREATE FUNCTION oracle.ps_usp_save_onlinetraninst(aks_ot_id text, aks_voucherid text, aks_install_detail text, item_type text, cashier_office text,
    aks_tran_amount text) RETURNS TABLE (id integer) LANGUAGE sql AS $$
    INSERT INTO sysadm.ps_aks_online_tran_inst (ot_id, voucherid, install_detail, item_type, cashier_office, amount)
    VALUES ($1::integer, $2, $3, $4, $5, $6::numeric) RETURNING id $$;
-- The gateway's status for the voucher's transaction: Id 0 when no transaction has that voucher.
CREATE FUNCTION oracle.ps_aks_update_trans_mob(voucherid text, source text, transactionid text, paymentstatus text)
RETURNS TABLE (id integer, psid varchar) LANGUAGE sql AS $$
    WITH u AS (UPDATE sysadm.ps_aks_online_tran t SET status = $4, transaction_id = $3, source = coalesce($2, t.source), updated_on = localtimestamp
               WHERE t.voucherid = $1 RETURNING t.id, t.emplid)
    SELECT coalesce(max(u.id), 0), max(u.emplid) FROM u $$;
CREATE FUNCTION oracle.ps_aks_getps_aes_master_stup(voucherid text) RETURNS TABLE (aes_flag char) LANGUAGE sql AS $$
    SELECT coalesce(m.aes_flag, 'N') FROM sysadm.ps_aks_online_tran t LEFT JOIN sysadm.ps_aes_master_stup m ON m.centerid = t.centerid
    WHERE t.voucherid = $1 ORDER BY t.id DESC LIMIT 1 $$;
CREATE FUNCTION dbo.sp_vocuher_log(voucherid text, paymentstatus text, strlog text) RETURNS void LANGUAGE sql AS
$$ INSERT INTO dbo.tbl_voucher_log (voucherid, paymentstatus, log) VALUES ($1, $2, $3) $$;
