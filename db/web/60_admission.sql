-- Admission orders from the website (Iklt PreOrder / PostOrder): the LMS admission per product, its online
-- transaction and the CRM admission log (PostgreSQL dialect).
create schema if not exists ixridor;
create schema if not exists dbo;

-- One LMS admission per product (SDID) of a student (USID).
create sequence if not exists ixridor.seq_admission_usid start 300000001;
create sequence if not exists ixridor.seq_admission_sdid start 700000001;
create table if not exists ixridor.tbl_admission (sdid varchar(20) primary key, usid varchar(20) not null, firstname varchar(100), lastname varchar(100),
    mobile varchar(20), email varchar(200), courseid varchar(20), term varchar(10), center varchar(20), classstudying varchar(50), voucherid varchar(100),
    requesttype varchar(10), psid varchar(20), salesbranch varchar(50), batchdate varchar(20), batchstarttime varchar(20), batchendtime varchar(20),
    fatheremail varchar(200), addressdata jsonb, created_on timestamp not null default localtimestamp);
alter table ixridor.tbl_admission add column if not exists source int;  -- the LMS source id (@Source)

-- [IxriDor].[InsertLMSRecordAdmission_PRIRIRO]: the student's USID (given, or the LMS student of that mobile, or new) and the product's
-- SDID (given, or the one of the same product voucher and course, or new); @AddressData rows [Address1, Address2, Address_Type, City, State, Country, Pincode]; outputs like InsertLMSRecordAPI.
drop function if exists ixridor.insertlmsrecordadmission_pririro;
create function ixridor.insertlmsrecordadmission_pririro(inquirytypeid text default null, source text default null, firstname text default null,
    lastname text default null, dob text default null, gender text default null, gfname text default null, goccupation text default null,
    mothername text default null, address text default null, city text default null, state text default null, phone text default null,
    email text default null, mobile text default null, aflag text default null, createdby text default null, category text default null,
    phoneother text default null, schoolname text default null, lastpercentage text default null, lastgrade text default null,
    classstudying text default null, imagefilepath text default null, parentsalutation text default null, edusession text default null,
    ipaddress text default null, almscreatedby text default null, stream text default null, courseheadtypeid text default null,
    coursetypeid text default null, center text default null, inquirytype text default null, inquirydate text default null,
    inquirystatus text default null, acstscholarshippercentage text default null, concpercentageoffered text default null,
    mktperson text default null, regdone text default null, remarks text default null, followupdate text default null,
    utmsource text default null, sdids text default null, usids text default null, batchdate text default null, batchstarttime text default null,
    batchendtime text default null, salesbranch text default null, fatheremail text default null, addressdata text default null,
    erpcourseid text default null, term text default null, voucherid text default null, requesttype text default null, psid text default null,
    out usid text, out sdid text, out campusid text, out return_message text)
language plpgsql as $$
#variable_conflict use_variable
begin
    if coalesce(firstname, '') = '' or coalesce(mobile, '') = '' then return_message := 'First Name and Mobile are mandatory'; return; end if;
    usid := coalesce(nullif(usids, ''), (select a.usid from ixridor.tbl_admission a where a.mobile = insertlmsrecordadmission_pririro.mobile limit 1),
        nextval('ixridor.seq_admission_usid')::text);
    sdid := coalesce(nullif(sdids, ''), (select a.sdid from ixridor.tbl_admission a where a.voucherid = insertlmsrecordadmission_pririro.voucherid
        and a.courseid = erpcourseid limit 1), nextval('ixridor.seq_admission_sdid')::text);
    campusid := left(center, 3);
    insert into ixridor.tbl_admission as a values (sdid, usid, firstname, lastname, mobile, email, erpcourseid, term, center, classstudying,
        voucherid, requesttype, psid, salesbranch, batchdate, batchstarttime, batchendtime, fatheremail, addressdata::jsonb, localtimestamp, source::int)
    on conflict on constraint tbl_admission_pkey do update set requesttype = excluded.requesttype, psid = coalesce(nullif(excluded.psid, ''), a.psid), voucherid = excluded.voucherid;
    return_message := 'Record saved successfully';
end $$;

-- [IxriDor].[SaveTbl_OnlineTransaction_Auto]: the product's online transaction (pending until its payment status comes).
drop function if exists ixridor.savetbl_onlinetransaction_auto;
create function ixridor.savetbl_onlinetransaction_auto(firstname text default null, lastname text default null, email text default null,
    voucherid text default null, transactionamount text default null, transactionid text default null, transactiondate text default null,
    centercode text default null, source text default null, usid text default null, sdid text default null, class text default null,
    courseid text default null, installmentdetails text default null, term text default null)
returns void language plpgsql as $$
#variable_conflict use_column
begin
    if coalesce($4, '') = '' then raise exception 'VoucherID is required'; end if;
    insert into dbo.tbl_onlinetransaction as t (voucherid, usid, sdid, firstname, lastname, email, transactionamount, paymentid, paymentsource,
        courseid, centercode, termid, installmentdetail, enquiry)
    values ($4, $10, $11, $1, $2, $3, $5, $6, $9, $13, $8, $15, $14, jsonb_build_object('class', $12, 'transactiondate', $7))
    on conflict (voucherid) do update set usid = excluded.usid, sdid = excluded.sdid, transactionamount = excluded.transactionamount, updated_on = localtimestamp;
end $$;

-- [IxriDor].[SP_Admission_SF_Log] 'usid','request','response','type': the CRM admission calls and errors.
create table if not exists ixridor.tbl_admission_sf_log (id bigserial primary key, usid varchar(50), request text, response text, requesttype varchar(200),
    created_on timestamp not null default localtimestamp);
create or replace function ixridor.sp_admission_sf_log(usid text, request text, response text, requesttype text)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_admission_sf_log (usid, request, response, requesttype) values ($1, $2, $3, $4);
end $$;

-- [SF].[USP_Insert_Tbl_Student_ID_Mapping_Master] usid, sdid, psid, lead, account, opportunity, created, updated: the CRM ids of an
-- admitted product (table in db/crm).
create schema if not exists sf;
drop function if exists sf.usp_insert_tbl_student_id_mapping_master;
create function sf.usp_insert_tbl_student_id_mapping_master(usid text, sdid text, psid text default null, sfleadid text default null,
    sfaccountid text default null, sfopportunityid text default null, createddate text default null, modifieddate text default null)
returns void language plpgsql as $$
begin
    insert into sf.tbl_student_id_mapping_master (usid, sdid, psid, sfleadid, sfaccountid, sfopportunityid) values ($1, $2, $3, $4, $5, $6);
end $$;
