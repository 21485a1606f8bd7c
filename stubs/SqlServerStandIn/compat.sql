-- SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
-- Run once into a fresh PostgreSQL database, before the project's schema (db/schema.sql).
-- It teaches PostgreSQL the T-SQL built-ins and types that the project's SQL uses, so that SQL
-- runs unchanged; what cannot be taught this way is rewritten by TSqlRewriter.cs.
-- Safe to run again on the same database.

-- T-SQL's default schema: the dbo. balance functions of db/schema.sql live here.
CREATE SCHEMA IF NOT EXISTS dbo;

-- ISNULL(a, b): b where a is NULL.
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE PARALLEL SAFE AS 'SELECT coalesce($1, $2)';

-- GETDATE(): the server's date and time, as SQL Server's datetime (no time zone).
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp
    LANGUAGE sql STABLE PARALLEL SAFE AS 'SELECT statement_timestamp()::timestamp';

-- LEN(s): length without trailing blanks, as T-SQL counts it.
CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE PARALLEL SAFE AS 'SELECT length(rtrim($1))';

-- String concatenation with +, NULL if either side is NULL (CONCAT_NULL_YIELDS_NULL).
-- Only strings: varchar and char reach it through their casts to text; a number + a string is
-- an error here as it is in SQL Server.
CREATE OR REPLACE FUNCTION public.tsql_concat(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE PARALLEL SAFE AS 'SELECT $1 || $2';

DO $$
BEGIN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.tsql_concat);
EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL;
END $$;

-- The date types of SQL Server.
DO $$
BEGIN
    CREATE DOMAIN public.datetime AS timestamp;
EXCEPTION WHEN duplicate_object THEN NULL;
END $$;

DO $$
BEGIN
    CREATE DOMAIN public.smalldatetime AS timestamp(0);
EXCEPTION WHEN duplicate_object THEN NULL;
END $$;

-- SQL Server reads an empty string where a date is wanted as 1 January 1900: tsql_date serves
-- the date parameters of the dbo. functions, and a date column compared with >= '' (which
-- TSqlRewriter types as text) goes through the operator below.
CREATE OR REPLACE FUNCTION public.tsql_date(text) RETURNS timestamp
    LANGUAGE sql STABLE PARALLEL SAFE AS $$SELECT CASE WHEN $1 = '' THEN timestamp '1900-01-01' ELSE CAST($1 AS timestamp) END$$;

CREATE OR REPLACE FUNCTION public.tsql_date_ge(timestamp, text) RETURNS boolean
    LANGUAGE sql STABLE PARALLEL SAFE AS 'SELECT $1 >= public.tsql_date($2)';

DO $$
BEGIN
    CREATE OPERATOR public.>= (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = public.tsql_date_ge);
EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL;
END $$;

-- What `exec sp_msForEachTable 'EXEC sp_spaceused ''?'''` gives on SQL Server, as one result:
-- a row per table with its name, row count and sizes ('16 KB'), all as text like sp_spaceused.
-- TSqlRewriter turns that exec into SELECT * FROM sp_spaceused_all().
CREATE OR REPLACE FUNCTION public.sp_spaceused_all()
    RETURNS TABLE (name varchar, rows varchar, reserved varchar, data varchar, index_size varchar, unused varchar)
    LANGUAGE plpgsql STABLE AS $$
DECLARE
    t record;
    n bigint;
BEGIN
    FOR t IN SELECT c.oid, c.relname, s.nspname
             FROM pg_class c JOIN pg_namespace s ON s.oid = c.relnamespace
             WHERE c.relkind IN ('r', 'p') AND s.nspname <> 'information_schema' AND s.nspname NOT LIKE 'pg\_%'
             ORDER BY c.relname
    LOOP
        EXECUTE format('SELECT count(*) FROM %I.%I', t.nspname, t.relname) INTO n;
        name := t.relname;
        rows := n::varchar;
        reserved := (pg_total_relation_size(t.oid) / 1024)::varchar || ' KB';
        data := (pg_table_size(t.oid) / 1024)::varchar || ' KB';
        index_size := (pg_indexes_size(t.oid) / 1024)::varchar || ' KB';
        unused := ((pg_total_relation_size(t.oid) - pg_table_size(t.oid) - pg_indexes_size(t.oid)) / 1024)::varchar || ' KB';
        RETURN NEXT;
    END LOOP;
END $$;
