-- The database schemas of the SQL Server databases (AESLFMSDB and the others), in PostgreSQL's dialect.
-- The SQL Server stand-in (stubs/SqlServer) puts every schema on each session's search_path,
-- so unqualified names resolve as they did under the login's default schema (dbo first).
create schema if not exists dbo;
create schema if not exists ixridor;
create schema if not exists sf;
create schema if not exists arms;
create schema if not exists lms;
create schema if not exists anthe;
