-- Schema [IxriDor]: access tokens, exception and API logs (PostgreSQL dialect).
-- Procedures are functions of the same name; the SQL Server stand-in maps @Param to the parameter of that name.

-- Tokens (and addresses) that may call the jobs.
create table if not exists ixridor.tbl_accesstoken (
    id serial primary key,
    accesstoken varchar(500),
    accessip varchar(100),
    vendor varchar(100),
    isactive boolean not null default true,
    expires_on timestamp,
    created_on timestamp not null default localtimestamp);

-- IxriDor.GetStatusOfAccessTokenOrAccessIp 'token','ip': bit 1 when the token (or, when given, the
-- address) belongs to an active row that has not expired.
drop function if exists ixridor.getstatusofaccesstokenoraccessip;
create function ixridor.getstatusofaccesstokenoraccessip(accesstoken text default '', accessip text default '')
returns boolean language sql stable as $$
    select exists (select 1 from ixridor.tbl_accesstoken t
                   where t.isactive and (t.expires_on is null or t.expires_on > localtimestamp)
                     and (t.accesstoken = $1 and coalesce($1, '') <> ''
                          or t.accessip = $2 and coalesce($2, '') <> ''));
$$;

-- Exception log ([IxriDor].[USP_Push_ExLog]); callers send @Exeception or @Exception, some also @Request.
create table if not exists ixridor.tbl_exlog (
    id bigserial primary key,
    request text,
    classmethodname varchar(500),
    exception text,
    query text,
    created_on timestamp not null default localtimestamp);

drop function if exists ixridor.usp_push_exlog;
create function ixridor.usp_push_exlog(classmethodname text default null, exeception text default null,
    query text default null, request text default null, exception text default null)
returns void language sql as $$
    insert into ixridor.tbl_exlog (request, classmethodname, exception, query) values ($4, $1, coalesce($5, $2), $3);
$$;

-- API logs: [IxriDor].[SP_Website_API_Log], [SP_ACST_API_Log], [SP_QR_API_Log], [SP_MsTeams_API_Log]
-- (ApiType, Vendor, Request, Response, RequestStatus), each into its own table.
do $$
declare t text;
begin
    foreach t in array array['website', 'acst', 'qr', 'msteams'] loop
        execute format('create table if not exists ixridor.tbl_%s_api_log (id bigserial primary key, apitype varchar(200),
            vendor varchar(200), request text, response text, requeststatus varchar(200),
            created_on timestamp not null default localtimestamp)', t);
        execute format('drop function if exists ixridor.sp_%s_api_log', t);
        execute format('create function ixridor.sp_%s_api_log(apitype text default null, vendor text default null,
            request text default null, response text default null, requeststatus text default null)
            returns void language sql as $f$ insert into ixridor.tbl_%s_api_log (apitype, vendor, request, response, requeststatus)
            values ($1, $2, $3, $4, $5) $f$', t, t);
    end loop;
end $$;

-- Requests kept for a later lookup by WebSku or ParentId ([IxriDor].[SP_SaveJsonRequest]).
create table if not exists ixridor.tbl_savejsonrequest (
    id bigserial primary key,
    erpsku varchar(200),
    vendor varchar(200),
    request text,
    websku varchar(200),
    parentid varchar(200),
    created_on timestamp not null default localtimestamp);

drop function if exists ixridor.sp_savejsonrequest;
create function ixridor.sp_savejsonrequest(erpsku text default null, vendor text default null, request text default null,
    websku text default null, parentid text default null)
returns void language sql as $$
    insert into ixridor.tbl_savejsonrequest (erpsku, vendor, request, websku, parentid) values ($1, $2, $3, $4, $5);
$$;
