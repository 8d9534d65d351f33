-- CRM area (ISalesForce): the PSID step of staged ANTHE orders (GeneratePSIDFromStaging) on ixridor.tbl_psid_generation_staging
-- (db/crm/40_anthe.sql) (PostgreSQL dialect).
create schema if not exists ixridor;

-- [IxriDor].[USP_Check_PSIDHTTPRIAGetResult] @CME_USE_ID ('CME' + USID), @CREATED_DATE: how many staged orders of that USID already got their PSID.
drop function if exists ixridor.usp_check_psidhttpriagetresult;
create function ixridor.usp_check_psidhttpriagetresult(cme_use_id text default null, created_date timestamp default null)
returns integer language plpgsql as $$
begin
    return (select count(*) from ixridor.tbl_psid_generation_staging s where 'CME' || s.usid = cme_use_id and s.psidstatus = 1);
end $$;

-- [IxriDor].[USP_UpdateStatusForPSIDStaging]: the ERP's outcome for a staged order and the CRM request that will carry it back.
drop function if exists ixridor.usp_updatestatusforpsidstaging;
create function ixridor.usp_updatestatusforpsidstaging(psid text default null, psidstatus int default null, response text default null,
    erpresponse text default null, callbackapiispicked boolean default null, callbackapistatus int default null, sfresponse text default null,
    batchid text default null, recordid text default null, sfrequest text default null)
returns void language plpgsql as $$
begin
    update ixridor.tbl_psid_generation_staging s set psid = $1, psidstatus = $2, response = $3, erpresponse = $4,
        callbackapiispicked = coalesce($5, s.callbackapiispicked), callbackapistatus = $6, sfresponse = $7, sfrequest = coalesce($10, s.sfrequest),
        updated_on = localtimestamp
    where s.batchid = $8 and s.recordid = $9;
end $$;
