-- Oracle-only SQL behaviour that the code's Oracle SQL text relies on, for the Oracle client stand-in
-- (stubs/Oracle.ManagedDataAccess), whose connections search schema "oracle" before pg_catalog.
-- (TO_CHAR / TO_DATE with the formats the code uses behave the same in PostgreSQL; ROWNUM = 1 is turned
-- into LIMIT 1 by the stand-in.)
CREATE SCHEMA IF NOT EXISTS oracle;

-- SUBSTR: position 0 counts as 1, a negative position counts from the end (SUBSTR('KOTA001', -3) = '001'),
-- and an empty result is NULL.
CREATE OR REPLACE FUNCTION oracle.substr(s text, p integer, n integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN n < 1 OR -p > length(s) THEN NULL
         ELSE nullif(pg_catalog.substr(s, CASE WHEN p < 0 THEN length(s) + p + 1 WHEN p = 0 THEN 1 ELSE p END, n), '') END $$;
CREATE OR REPLACE FUNCTION oracle.substr(s text, p integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT oracle.substr(s, p, greatest(length(s), 1)) $$;

-- ||: a NULL side counts as the empty string ('%' || NULL = '%').
CREATE OR REPLACE FUNCTION oracle.concat_text(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN a IS NULL AND b IS NULL THEN NULL ELSE pg_catalog.concat(a, b) END $$;
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                 WHERE n.nspname = 'oracle' AND o.oprname = '||') THEN
    CREATE OPERATOR oracle.|| (LEFTARG = text, RIGHTARG = text, FUNCTION = oracle.concat_text);
  END IF;
END $$;
