-- Schema [ARMS]: exam registrations from the CRM applied to the masters and results (PostgreSQL dialect; procedure =
-- function of the same name, @Param = parameter). Every procedure takes the registration's fields.
create schema if not exists arms;

-- [ARMS].[CreateMasterFromSFExternal] / [CreateMasterFromSFExternalAnthe]: the registered student becomes a student
-- of the master (MasterFrom "SF" / "SF-Anthe"); a roll number already there from the CRM is replaced.
drop function if exists arms.createmasterfromsfexternal;
create function arms.createmasterfromsfexternal(branchcode text, rollnumber text, name text, fathersname text, dob text, address text,
    email text, centername text, classstudying text, statecode text, psid text, stream text, term text, city text, phone text,
    examdate text, masterfrom text default 'SF')
returns void language plpgsql as $$
begin
    if coalesce($2, '') = '' then raise exception 'the registration has no roll number'; end if;
    delete from arms.masterdetails m where m."ROLLNO" = $2 and m."MasterFrom" = $17;
    insert into arms.masterdetails ("CENTERCODE", "ROLLNO", "NAME", "GFNAME", "DOB", "ADDRESS", "EMAIL", "CENTRENAME", "STATEID", "PSID",
        "STREAMID", "COURSESESSION", "STATE", "MOBILE", "Examdate", "MasterFrom", "createdby", "Createddate")
    values ($1, $2, $3, $4, $5, $6, $7, $8, $10, $11, $12, $13, $14, $15, nullif($16, '')::date, $17, 'ExternalResult', localtimestamp::text);
end $$;
drop function if exists arms.createmasterfromsfexternalanthe;
create function arms.createmasterfromsfexternalanthe(branchcode text, rollnumber text, name text, fathersname text, dob text, address text,
    email text, centername text, classstudying text, statecode text, psid text, stream text, term text, city text, phone text, examdate text)
returns void language plpgsql as $$
begin
    perform arms.createmasterfromsfexternal($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, 'SF-Anthe');
end $$;

-- [ARMS].[UpdateDummyMasterDetailsFromSF]: the CRM's details written over the master rows of the roll number.
drop function if exists arms.updatedummymasterdetailsfromsf;
create function arms.updatedummymasterdetailsfromsf(branchcode text, rollnumber text, name text, fathersname text, dob text, address text,
    email text, centername text, classstudying text, statecode text, psid text, stream text, term text, city text, phone text, examdate text)
returns void language plpgsql as $$
begin
    update arms.masterdetails m set "CENTERCODE" = $1, "NAME" = $3, "GFNAME" = $4, "DOB" = $5, "ADDRESS" = $6, "EMAIL" = $7, "CENTRENAME" = $8,
        "STATEID" = $10, "PSID" = $11, "STREAMID" = $12, "COURSESESSION" = $13, "STATE" = $14, "MOBILE" = $15
    where m."ROLLNO" = $2;
end $$;

-- [ARMS].[UpdateResultDetailsFromSF]: the CRM's details written into the stored results of the roll number.
drop function if exists arms.updateresultdetailsfromsf;
create function arms.updateresultdetailsfromsf(branchcode text, rollnumber text, name text, fathersname text, dob text, address text,
    email text, centername text, classstudying text, statecode text, psid text, stream text, term text, city text, phone text, examdate text)
returns void language plpgsql as $$
begin
    update arms.externalresults r set "PSID" = $11, "Firstname" = $3, "Email" = $7, "CenterCode" = $1, "StateCode" = $10, "Phone" = $15
    where r."RollNo" = $2;
    update arms.tbl_rawexternalresult r set psid = $11, firstname = $3, email = $7, fname = $4, dob = coalesce(nullif($5, '')::date, r.dob)
    where r.rollno = $2;
end $$;
