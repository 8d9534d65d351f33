-- SSO usernames to map at the learning platforms (Iklt PushUserTBLT), PostgreSQL dialect.
create schema if not exists ixridor;

-- Students whose SSO username is still to be mapped at DorveFen (TB) and/or LearnTron (LT), and the push log.
create table if not exists ixridor.tbl_sso_user (psidemail varchar(200), ssousername varchar(200) primary key, tbuid varchar(50),
    tb_mapped boolean not null default false, lt_mapped boolean not null default false, created_on timestamp not null default localtimestamp);
create table if not exists ixridor.tbl_sso_push_log (id bigserial primary key, psidemail varchar(200), ssousername varchar(200), isboth boolean,
    tbresponse text, ltresponse text, created_on timestamp not null default localtimestamp);

-- EXEC [IxriDor].[SP_PushUsersSso] @flag (TB, LT, BOTHTL): the users not yet mapped at that platform (either, for BOTHTL).
create or replace function ixridor.sp_pushuserssso(flag text)
returns table (PsidEmail varchar, SSOUsername varchar, TbUid varchar) language plpgsql as $$
begin
    return query select u.psidemail, u.ssousername, u.tbuid from ixridor.tbl_sso_user u
        where case upper($1) when 'TB' then not u.tb_mapped when 'LT' then not u.lt_mapped else not (u.tb_mapped and u.lt_mapped) end
        order by u.created_on;
end $$;

-- EXEC [IxriDor].[SP_PushUserSsoLog] @psidEmail, @ssoUsername, @isBoth, @tbResponse, @ltResponse: logs a push and marks what succeeded.
create or replace function ixridor.sp_pushuserssolog(psidemail text, ssousername text, isboth boolean default false, tbresponse text default null,
    ltresponse text default null)
returns void language plpgsql as $$
begin
    insert into ixridor.tbl_sso_push_log (psidemail, ssousername, isboth, tbresponse, ltresponse) values ($1, $2, $3, $4, $5);
    update ixridor.tbl_sso_user u set tb_mapped = u.tb_mapped or coalesce($4, '') = 'Success', lt_mapped = u.lt_mapped or coalesce($5, '') = 'Success'
        where u.ssousername = $2;
end $$;
