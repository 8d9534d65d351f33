-- Schema [dbo]: SMS delivery reports and the user logs of Util/ExLog (PostgreSQL dialect).
-- Procedures are functions of the same name; the SQL Server stand-in maps @Param to the parameter of that name.

-- Every delivery report the SMS provider pushes (SP_InsertSMSDLR). The code sends every field as a
-- string; the procedure converts dates and numbers, so a value that does not convert is an error.
create table if not exists dbo.tbl_sms_dlr (
    id bigserial primary key,
    smessageid varchar(100),
    smobileno varchar(20),
    sstatus varchar(50),
    sdlrerrcode varchar(50),
    ssender varchar(50),
    dtsubmit timestamp,
    dtdone timestamp,
    icostpersms numeric(18, 4),
    icharge numeric(18, 4),
    sdlrerrexp varchar(500),
    imccmnc varchar(20),
    imessagecount integer,
    created_on timestamp not null default localtimestamp);

drop function if exists dbo.sp_insertsmsdlr;
create function dbo.sp_insertsmsdlr(smessageid text, smobileno text, sstatus text default null, sdlrerrcode text default null,
    ssender text default null, dtsubmit text default null, dtdone text default null, icostpersms text default null,
    icharge text default null, sdlrerrexp text default null, imccmnc text default null, imessagecount text default null)
returns void language sql as $$
    insert into dbo.tbl_sms_dlr (smessageid, smobileno, sstatus, sdlrerrcode, ssender, dtsubmit, dtdone, icostpersms,
                                 icharge, sdlrerrexp, imccmnc, imessagecount)
    values ($1, $2, $3, $4, $5, nullif($6, '')::timestamp, nullif($7, '')::timestamp, nullif($8, '')::numeric,
            nullif($9, '')::numeric, $10, $11, nullif($12, '')::integer);
$$;

-- The current status of each message to each number (SP_SMS_DLR_UpdateStatus): a later report
-- for the same message and number updates it.
create table if not exists dbo.tbl_sms_status (
    message_id varchar(100) not null,
    mobilenumber varchar(20) not null,
    status varchar(50),
    errcode varchar(50),
    updatecount integer not null default 1,
    created_on timestamp not null default localtimestamp,
    updated_on timestamp not null default localtimestamp,
    primary key (message_id, mobilenumber));

drop function if exists dbo.sp_sms_dlr_updatestatus;
create function dbo.sp_sms_dlr_updatestatus(message_id text, mobilenumber text, sstatus text default null, ierrcode text default null)
returns void language sql as $$
    insert into dbo.tbl_sms_status as s (message_id, mobilenumber, status, errcode) values ($1, $2, $3, $4)
    on conflict (message_id, mobilenumber) do update
        set status = excluded.status, errcode = excluded.errcode, updatecount = s.updatecount + 1, updated_on = localtimestamp;
$$;

-- Raw requests of the delivery-report service (SP_InsertDLRRequestLog): QueryType 'Insert' adds the
-- row, 'Update' writes the outcome into the latest row of the same request.
create table if not exists dbo.tbl_dlr_request_log (
    id bigserial primary key,
    request text,
    response text,
    requesttype text,
    querytype varchar(20),
    created_on timestamp not null default localtimestamp,
    updated_on timestamp);

drop function if exists dbo.sp_insertdlrrequestlog;
create function dbo.sp_insertdlrrequestlog(request text default null, response text default null,
    requesttype text default null, querytype text default null)
returns void language plpgsql as $$
begin
    if lower(coalesce($4, '')) = 'update' then
        update dbo.tbl_dlr_request_log l set response = $2, requesttype = $3, querytype = $4, updated_on = localtimestamp
         where l.id = (select max(x.id) from dbo.tbl_dlr_request_log x where x.request is not distinct from $1);
        if found then return; end if;
    end if;
    insert into dbo.tbl_dlr_request_log (request, response, requesttype, querytype) values ($1, $2, $3, $4);
end $$;

-- User-creation results per PSID ([SP_UpdateResTrybyteDb] 'PSID','UserCreationRes','ProductUpdationRes').
create table if not exists dbo.tbl_trybyte_userres (
    psid varchar(50) primary key,
    usercreationres text,
    productupdationres text,
    updated_on timestamp not null default localtimestamp);

drop function if exists dbo.sp_updaterestrybytedb;
create function dbo.sp_updaterestrybytedb(psid text, usercreationres text default null, productupdationres text default null)
returns void language sql as $$
    insert into dbo.tbl_trybyte_userres as t (psid, usercreationres, productupdationres) values ($1, $2, $3)
    on conflict (psid) do update set usercreationres = excluded.usercreationres,
        productupdationres = excluded.productupdationres, updated_on = localtimestamp;
$$;

-- Deactivated users ([dbo].[SP_DeactivateDPTUser_Log] 'PSID','Request','Response').
create table if not exists dbo.tbl_deactivatedptuser_log (
    id bigserial primary key,
    psid varchar(50),
    request text,
    response text,
    created_on timestamp not null default localtimestamp);

drop function if exists dbo.sp_deactivatedptuser_log;
create function dbo.sp_deactivatedptuser_log(psid text default '', request text default '', response text default '')
returns void language sql as $$
    insert into dbo.tbl_deactivatedptuser_log (psid, request, response) values ($1, $2, $3);
$$;
