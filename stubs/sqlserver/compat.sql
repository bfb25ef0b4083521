-- Stand-in for SQL Server for this project's tests: what SQL Server has built in and PostgreSQL
-- lacks, installed into the PostgreSQL database by the stand-in at start-up. Safe to run again.

-- Names in public come before PostgreSQL's own, so the operators below replace the built-in ones.
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = public, pg_catalog', current_database()); END $$;
SET search_path = public, pg_catalog;

-- Text compares case-insensitively (SQL Server's default collation) and, for = and <>, without
-- trailing spaces (SQL Server pads the shorter side): =, <>, LIKE, NOT LIKE.
CREATE OR REPLACE FUNCTION public.ss_text_eq(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT lower(rtrim($1)) OPERATOR(pg_catalog.=) lower(rtrim($2)) $$;
CREATE OR REPLACE FUNCTION public.ss_text_ne(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT lower(rtrim($1)) OPERATOR(pg_catalog.<>) lower(rtrim($2)) $$;
CREATE OR REPLACE FUNCTION public.ss_text_like(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $1 OPERATOR(pg_catalog.~~*) $2 $$;
CREATE OR REPLACE FUNCTION public.ss_text_notlike(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $1 OPERATOR(pg_catalog.!~~*) $2 $$;
-- text + text concatenates (NULL + text is NULL, as in SQL Server).
CREATE OR REPLACE FUNCTION public.ss_text_concat(text, text) RETURNS text LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $1 OPERATOR(pg_catalog.||) $2 $$;
-- bit columns (boolean here) compared with 1/0.
CREATE OR REPLACE FUNCTION public.ss_bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $1 OPERATOR(pg_catalog.=) ($2 OPERATOR(pg_catalog.<>) 0) $$;
CREATE OR REPLACE FUNCTION public.ss_bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $1 OPERATOR(pg_catalog.<>) ($2 OPERATOR(pg_catalog.<>) 0) $$;
CREATE OR REPLACE FUNCTION public.ss_int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $2 OPERATOR(pg_catalog.=) ($1 OPERATOR(pg_catalog.<>) 0) $$;
CREATE OR REPLACE FUNCTION public.ss_int_ne_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT $2 OPERATOR(pg_catalog.<>) ($1 OPERATOR(pg_catalog.<>) 0) $$;

DO $$ BEGIN
  CREATE OPERATOR public.= (LEFTARG = text, RIGHTARG = text, FUNCTION = public.ss_text_eq,
    COMMUTATOR = OPERATOR(public.=), NEGATOR = OPERATOR(public.<>), RESTRICT = eqsel, JOIN = eqjoinsel);
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.<> (LEFTARG = text, RIGHTARG = text, FUNCTION = public.ss_text_ne,
    COMMUTATOR = OPERATOR(public.<>), NEGATOR = OPERATOR(public.=), RESTRICT = neqsel, JOIN = neqjoinsel);
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.~~ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.ss_text_like, NEGATOR = OPERATOR(public.!~~));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.!~~ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.ss_text_notlike, NEGATOR = OPERATOR(public.~~));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.ss_text_concat);
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.ss_bool_eq_int,
    COMMUTATOR = OPERATOR(public.=), NEGATOR = OPERATOR(public.<>));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.ss_bool_ne_int,
    COMMUTATOR = OPERATOR(public.<>), NEGATOR = OPERATOR(public.=));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.ss_int_eq_bool,
    COMMUTATOR = OPERATOR(public.=), NEGATOR = OPERATOR(public.<>));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.ss_int_ne_bool,
    COMMUTATOR = OPERATOR(public.<>), NEGATOR = OPERATOR(public.=));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;

-- integer = text (either way round), as SQL Server converts the text to int: "recId IN (SELECT
-- splitdata FROM dbo.SplitString(...))", "recId = [text column]". '' counts as 0; text that is no
-- whole number matches nothing.
CREATE OR REPLACE FUNCTION public.ss_int_eq_text(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT CASE WHEN btrim($2) ~ '^[-+]?[0-9]{1,10}$' THEN $1::bigint OPERATOR(pg_catalog.=) btrim($2)::bigint
                    WHEN btrim($2) OPERATOR(pg_catalog.=) '' THEN $1 OPERATOR(pg_catalog.=) 0 ELSE false END $$;
CREATE OR REPLACE FUNCTION public.ss_text_eq_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT public.ss_int_eq_text($2, $1) $$;
DO $$ BEGIN
  CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = text, FUNCTION = public.ss_int_eq_text, COMMUTATOR = OPERATOR(public.=));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;
DO $$ BEGIN
  CREATE OPERATOR public.= (LEFTARG = text, RIGHTARG = integer, FUNCTION = public.ss_text_eq_int, COMMUTATOR = OPERATOR(public.=));
EXCEPTION WHEN duplicate_function THEN NULL; END $$;

-- Implicit conversions SQL Server makes when storing a value: 1/0 into a bit column, a bit into an
-- int column, text into number/date/bit columns; an empty text is 0 as an int and 1900-01-01 as a
-- datetime (the translator sends '' as text, so that these apply to it too).
UPDATE pg_catalog.pg_cast SET castcontext = 'a'
 WHERE castcontext = 'e'
   AND ((castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype)
     OR (castsource = 'boolean'::regtype AND casttarget = 'integer'::regtype));
CREATE OR REPLACE FUNCTION public.ss_text_to_integer(text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT CASE WHEN btrim($1) OPERATOR(pg_catalog.=) '' THEN 0 ELSE pg_catalog.int4in(pg_catalog.textout($1)) END $$;
CREATE OR REPLACE FUNCTION public.ss_text_to_timestamp(text) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT
  AS $$ SELECT CASE WHEN btrim($1) OPERATOR(pg_catalog.=) '' THEN '1900-01-01'::timestamp ELSE pg_catalog.timestamp_in(pg_catalog.textout($1), 0, -1) END $$;
DO $$
DECLARE s text; t text;
BEGIN
  FOREACH s IN ARRAY ARRAY['text', 'character varying'] LOOP
    FOREACH t IN ARRAY ARRAY['integer', 'bigint', 'smallint', 'numeric', 'double precision', 'boolean', 'timestamp', 'date', 'uuid'] LOOP
      IF t IN ('integer', 'timestamp') THEN
        EXECUTE format('DROP CAST IF EXISTS (%s AS %s)', s, t);
        EXECUTE format('CREATE CAST (%s AS %s) WITH FUNCTION public.ss_text_to_%s(text) AS ASSIGNMENT', s, t, t);
        CONTINUE;
      END IF;
      BEGIN
        EXECUTE format('CREATE CAST (%s AS %s) WITH INOUT AS ASSIGNMENT', s, t);
      EXCEPTION WHEN duplicate_object THEN NULL;
      END;
    END LOOP;
  END LOOP;
END $$;

-- Built-in functions.
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp $$;
CREATE OR REPLACE FUNCTION public.sysdatetime() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp $$;
CREATE OR REPLACE FUNCTION public.getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT (now() AT TIME ZONE 'UTC') $$;
CREATE OR REPLACE FUNCTION public.newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;
CREATE OR REPLACE FUNCTION public.db_name() RETURNS text LANGUAGE sql STABLE AS $$ SELECT current_database()::text $$;

-- ISNULL(a, b): the result takes the first argument's type where the two differ.
CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;
CREATE OR REPLACE FUNCTION public.isnull(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;
CREATE OR REPLACE FUNCTION public.isnull(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2::text) $$;
CREATE OR REPLACE FUNCTION public.isnull(text, numeric) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2::text) $$;
CREATE OR REPLACE FUNCTION public.isnull(integer, text) RETURNS integer LANGUAGE sql IMMUTABLE
  AS $$ SELECT coalesce($1, CASE WHEN trim($2) OPERATOR(pg_catalog.=) '' THEN 0 ELSE $2::integer END) $$;
CREATE OR REPLACE FUNCTION public.isnull(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2 <> 0) $$;

CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE OR REPLACE FUNCTION public.charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT strpos(lower($2), lower($1)) $$;
CREATE OR REPLACE FUNCTION public.charindex(text, text, integer) RETURNS integer LANGUAGE sql IMMUTABLE
  AS $$ SELECT CASE WHEN coalesce($3, 1) <= 1 THEN strpos(lower($2), lower($1))
                    WHEN strpos(lower(substr($2, $3)), lower($1)) = 0 THEN 0
                    ELSE strpos(lower(substr($2, $3)), lower($1)) + $3 - 1 END $$;
-- STR(number, length = 10, decimals = 0): right-aligned, '*' when it does not fit.
CREATE OR REPLACE FUNCTION public.str(double precision, integer DEFAULT 10, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE
  AS $$ SELECT CASE WHEN length(round($1::numeric, $3)::text) > $2 THEN repeat('*', $2)
                    ELSE lpad(round($1::numeric, $3)::text, $2) END $$;
CREATE OR REPLACE FUNCTION public.space(integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(' ', $1) $$;
CREATE OR REPLACE FUNCTION public.replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT repeat($1, $2) $$;
-- STUFF(s, start, length, replacement)
CREATE OR REPLACE FUNCTION public.stuff(text, integer, integer, text) RETURNS text LANGUAGE sql IMMUTABLE
  AS $$ SELECT CASE WHEN $1 IS NULL OR $2 < 1 OR $2 > length($1) THEN NULL
                    ELSE overlay($1 placing coalesce($4, '') from $2 for $3) END $$;
CREATE OR REPLACE FUNCTION public."left"(bigint, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT pg_catalog."left"($1::text, $2) $$;
CREATE OR REPLACE FUNCTION public."right"(bigint, integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT pg_catalog."right"($1::text, $2) $$;
CREATE OR REPLACE FUNCTION public.year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::integer $$;
CREATE OR REPLACE FUNCTION public.month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::integer $$;
CREATE OR REPLACE FUNCTION public.day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::integer $$;

-- SCOPE_IDENTITY(): the identity last generated on this connection (NULL when none).
CREATE OR REPLACE FUNCTION public.scope_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS $$
BEGIN
  RETURN lastval();
EXCEPTION WHEN object_not_in_prerequisite_state THEN
  RETURN NULL;
END $$;

-- OBJECT_ID('name'): an id for a table or view of that name (brackets and dbo. allowed), else NULL.
-- (Looked up by its oid, so that a call per row of sys.columns stays cheap.)
CREATE OR REPLACE FUNCTION public.object_id(text, text DEFAULT NULL) RETURNS integer LANGUAGE sql STABLE AS $$
  SELECT c.oid::integer FROM pg_catalog.pg_class c
   WHERE c.oid = to_regclass('public.' || quote_ident(lower(regexp_replace(replace(replace($1, '[', ''), ']', ''), '^(dbo|public)\.', '', 'i'))))
     AND c.relkind IN ('r', 'v', 'p', 'm') $$;

-- A column's name as SQL Server spelled it: PostgreSQL folds names to lower case and cuts them at
-- 63 bytes, so the spelling is kept as the column's comment (the stand-in writes one for the tables
-- it creates; db/ files may too). A comment counts only when it folds to the column's name, or to
-- the name a surface query table gives the later of two names cut alike (db/10_surface.sql ss_ident).
CREATE OR REPLACE FUNCTION public.ss_colname(oid, smallint, name) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT d.description FROM pg_catalog.pg_description d
                    WHERE d.classoid = 'pg_catalog.pg_class'::regclass AND d.objoid = $1 AND d.objsubid = $2
                      AND (left(lower(d.description), 63) OPERATOR(pg_catalog.=) $3::text
                           OR (left(lower(d.description), 54) || '_' || left(md5(lower(d.description)), 8)) OPERATOR(pg_catalog.=) $3::text)), $3::text) $$;

-- A result column's name of any length (SQL Server allows 128 characters): PostgreSQL cuts names at
-- 63 bytes, so a longer one is named by its first 54 characters, '_' and 8 hex digits of its md5, and
-- the session setting ss.spellings (alias -> name) gives the stand-in the whole name back.
CREATE OR REPLACE FUNCTION public.ss_as(p_name text) RETURNS text LANGUAGE plpgsql VOLATILE AS $$
DECLARE
  alias text := left(p_name, 54) || '_' || left(md5(p_name), 8);
BEGIN
  IF octet_length(p_name) <= 63 THEN
    RETURN p_name;
  END IF;
  PERFORM set_config('ss.spellings', (coalesce(nullif(current_setting('ss.spellings', true), ''), '{}')::jsonb || jsonb_build_object(alias, p_name))::text, false);
  RETURN alias;
END $$;

-- sys.columns / sys.tables / sys.objects, enough for "IF NOT EXISTS (SELECT * FROM sys.columns ...)".
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.objects AS
  SELECT c.relname::text AS name, c.oid::integer AS object_id,
         CASE WHEN c.relkind = 'v' THEN 'V' ELSE 'U' END::text AS type
    FROM pg_catalog.pg_class c JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace
   WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v', 'p', 'm');
CREATE OR REPLACE VIEW sys.tables AS SELECT name, object_id FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.columns AS
  SELECT public.ss_colname(a.attrelid, a.attnum, a.attname) AS name, a.attrelid::integer AS object_id, a.attnum::integer AS column_id,
         NOT a.attnotnull AS is_nullable
    FROM pg_catalog.pg_attribute a JOIN sys.objects o ON o.object_id = a.attrelid::integer
   WHERE a.attnum > 0 AND NOT a.attisdropped;

-- INFORMATION_SCHEMA.TABLES / COLUMNS with SQL Server's type names (the translator points
-- INFORMATION_SCHEMA at this schema).
CREATE SCHEMA IF NOT EXISTS ss_information_schema;
CREATE OR REPLACE VIEW ss_information_schema.tables AS
  SELECT current_database()::text AS table_catalog, 'dbo'::text AS table_schema, o.name AS table_name,
         CASE WHEN o.type = 'V' THEN 'VIEW' ELSE 'BASE TABLE' END::text AS table_type
    FROM sys.objects o;
CREATE OR REPLACE VIEW ss_information_schema.columns AS
  SELECT current_database()::text AS table_catalog, 'dbo'::text AS table_schema, c.relname::text AS table_name,
         public.ss_colname(a.attrelid, a.attnum, a.attname) AS column_name, a.attnum::integer AS ordinal_position,
         pg_catalog.pg_get_expr(d.adbin, d.adrelid) AS column_default,
         CASE WHEN a.attnotnull THEN 'NO' ELSE 'YES' END::text AS is_nullable,
         CASE t.typname
           WHEN 'int4' THEN 'int' WHEN 'int8' THEN 'bigint' WHEN 'int2' THEN 'smallint' WHEN 'bool' THEN 'bit'
           WHEN 'numeric' THEN CASE WHEN a.atttypmod = ((19 << 16) | 4) + 4 THEN 'money' ELSE 'decimal' END
           WHEN 'float8' THEN 'float' WHEN 'float4' THEN 'real'
           WHEN 'varchar' THEN 'nvarchar' WHEN 'text' THEN 'nvarchar' WHEN 'bpchar' THEN 'nchar'
           WHEN 'timestamp' THEN 'datetime' WHEN 'timestamptz' THEN 'datetimeoffset' WHEN 'date' THEN 'date'
           WHEN 'time' THEN 'time' WHEN 'uuid' THEN 'uniqueidentifier' WHEN 'bytea' THEN 'varbinary'
           ELSE t.typname::text END::text AS data_type,
         CASE WHEN t.typname IN ('varchar', 'bpchar') AND a.atttypmod > 4 THEN a.atttypmod - 4
              WHEN t.typname IN ('varchar', 'text', 'bytea') THEN -1 END::integer AS character_maximum_length,
         CASE t.typname WHEN 'numeric' THEN CASE WHEN a.atttypmod > 4 THEN ((a.atttypmod - 4) >> 16) & 65535 ELSE 38 END
           WHEN 'int4' THEN 10 WHEN 'int8' THEN 19 WHEN 'int2' THEN 5 WHEN 'float8' THEN 53 WHEN 'float4' THEN 24 END::integer AS numeric_precision,
         CASE t.typname WHEN 'numeric' THEN CASE WHEN a.atttypmod > 4 THEN (a.atttypmod - 4) & 65535 ELSE 8 END
           WHEN 'int4' THEN 0 WHEN 'int8' THEN 0 WHEN 'int2' THEN 0 END::integer AS numeric_scale
    FROM pg_catalog.pg_attribute a
    JOIN pg_catalog.pg_class c ON c.oid = a.attrelid
    JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace
    JOIN pg_catalog.pg_type t ON t.oid = a.atttypid
    LEFT JOIN pg_catalog.pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
   WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v', 'p', 'm') AND a.attnum > 0 AND NOT a.attisdropped;
