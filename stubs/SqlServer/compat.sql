-- Stand-in for SQL Server: the T-SQL built-ins that the program's SQL uses, defined in
-- PostgreSQL, so that the stand-in rewrites little of the text it is sent. Applied to the
-- program's database by Database/create.sh before the schema. Run as a superuser (it changes
-- one cast).

-- Text columns of the program's schema are citext: SQL Server's default collation compares text
-- without regard to letter case.
CREATE EXTENSION IF NOT EXISTS citext;

-- T-SQL compares bit columns with 1 and 0: integer -> boolean becomes an implicit cast.
UPDATE pg_cast SET castcontext = 'i'
 WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;

-- '+' on text (string concatenation) and datetime + days.
CREATE OR REPLACE FUNCTION tsql_concat(a text, b text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 || $2 $$;
DROP OPERATOR IF EXISTS + (text, text);
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);

CREATE OR REPLACE FUNCTION tsql_add_days(d timestamp, n numeric) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 + $2 * interval '1 day' $$;
CREATE OR REPLACE FUNCTION tsql_sub_days(d timestamp, n numeric) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 - $2 * interval '1 day' $$;
DROP OPERATOR IF EXISTS + (timestamp, numeric);
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_add_days);
DROP OPERATOR IF EXISTS - (timestamp, numeric);
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_sub_days);

-- Dates and times.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT date_trunc('milliseconds', clock_timestamp()::timestamp) $$;
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT date_trunc('milliseconds', clock_timestamp() AT TIME ZONE 'UTC') $$;
CREATE OR REPLACE FUNCTION sysdatetime() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT clock_timestamp()::timestamp $$;

CREATE OR REPLACE FUNCTION tsql_datepart_unit(part text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE lower($1)
        WHEN 'year' THEN 'year' WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year'
        WHEN 'quarter' THEN 'quarter' WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
        WHEN 'month' THEN 'month' WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month'
        WHEN 'dayofyear' THEN 'dayofyear' WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear'
        WHEN 'day' THEN 'day' WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day'
        WHEN 'week' THEN 'week' WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
        WHEN 'weekday' THEN 'weekday' WHEN 'dw' THEN 'weekday' WHEN 'w' THEN 'weekday'
        WHEN 'hour' THEN 'hour' WHEN 'hh' THEN 'hour'
        WHEN 'minute' THEN 'minute' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute'
        WHEN 'second' THEN 'second' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second'
        WHEN 'millisecond' THEN 'millisecond' WHEN 'ms' THEN 'millisecond'
        ELSE lower($1) END $$;

CREATE OR REPLACE FUNCTION dateadd(part text, n numeric, d timestamp) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql_datepart_unit($1)
        WHEN 'year' THEN $3 + make_interval(years => trunc($2)::int)
        WHEN 'quarter' THEN $3 + make_interval(months => 3 * trunc($2)::int)
        WHEN 'month' THEN $3 + make_interval(months => trunc($2)::int)
        WHEN 'week' THEN $3 + make_interval(weeks => trunc($2)::int)
        WHEN 'hour' THEN $3 + make_interval(hours => trunc($2)::int)
        WHEN 'minute' THEN $3 + make_interval(mins => trunc($2)::int)
        WHEN 'second' THEN $3 + make_interval(secs => trunc($2))
        WHEN 'millisecond' THEN $3 + make_interval(secs => trunc($2) / 1000)
        ELSE $3 + make_interval(days => trunc($2)::int) END $$;

CREATE OR REPLACE FUNCTION datediff(part text, a timestamp, b timestamp) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql_datepart_unit($1)
        WHEN 'year' THEN (extract(year FROM $3) - extract(year FROM $2))::int
        WHEN 'quarter' THEN ((extract(year FROM $3) - extract(year FROM $2)) * 4 + extract(quarter FROM $3) - extract(quarter FROM $2))::int
        WHEN 'month' THEN ((extract(year FROM $3) - extract(year FROM $2)) * 12 + extract(month FROM $3) - extract(month FROM $2))::int
        WHEN 'week' THEN ((($3::date - extract(dow FROM $3)::int) - ($2::date - extract(dow FROM $2)::int)) / 7)::int
        WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::int
        WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::int
        WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2)))::int
        WHEN 'millisecond' THEN floor(extract(epoch FROM $3 - $2) * 1000)::int
        ELSE ($3::date - $2::date) END $$;

-- A number as a date is that many days after 1900-01-01: DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))
-- is today at midnight.
CREATE OR REPLACE FUNCTION datediff(part text, a int, b timestamp) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT datediff($1, timestamp '1900-01-01' + make_interval(days => $2), $3) $$;
CREATE OR REPLACE FUNCTION dateadd(part text, n numeric, d int) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$ SELECT dateadd($1, $2, timestamp '1900-01-01' + make_interval(days => $3)) $$;

CREATE OR REPLACE FUNCTION datepart(part text, d timestamp) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql_datepart_unit($1)
        WHEN 'year' THEN extract(year FROM $2)
        WHEN 'quarter' THEN extract(quarter FROM $2)
        WHEN 'month' THEN extract(month FROM $2)
        WHEN 'dayofyear' THEN extract(doy FROM $2)
        WHEN 'week' THEN floor((extract(doy FROM $2) + extract(dow FROM date_trunc('year', $2)) - 1) / 7) + 1
        WHEN 'weekday' THEN extract(dow FROM $2) + 1
        WHEN 'hour' THEN extract(hour FROM $2)
        WHEN 'minute' THEN extract(minute FROM $2)
        WHEN 'second' THEN floor(extract(second FROM $2))
        WHEN 'millisecond' THEN floor(extract(milliseconds FROM $2)) - floor(extract(second FROM $2)) * 1000
        ELSE extract(day FROM $2) END::int $$;

CREATE OR REPLACE FUNCTION datename(part text, d timestamp) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE tsql_datepart_unit($1)
        WHEN 'month' THEN to_char($2, 'FMMonth')
        WHEN 'weekday' THEN to_char($2, 'FMDay')
        ELSE datepart($1, $2)::text END $$;

CREATE OR REPLACE FUNCTION year(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::int $$;
CREATE OR REPLACE FUNCTION month(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::int $$;
CREATE OR REPLACE FUNCTION day(d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::int $$;

-- CONVERT(type, value, style): the value formatted (date -> text) or read (text -> date) by style.
CREATE OR REPLACE FUNCTION tsql_style(d timestamp, style int) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE $2
        WHEN 1 THEN to_char($1, 'MM/DD/YY') WHEN 101 THEN to_char($1, 'MM/DD/YYYY')
        WHEN 2 THEN to_char($1, 'YY.MM.DD') WHEN 102 THEN to_char($1, 'YYYY.MM.DD')
        WHEN 3 THEN to_char($1, 'DD/MM/YY') WHEN 103 THEN to_char($1, 'DD/MM/YYYY')
        WHEN 4 THEN to_char($1, 'DD.MM.YY') WHEN 104 THEN to_char($1, 'DD.MM.YYYY')
        WHEN 5 THEN to_char($1, 'DD-MM-YY') WHEN 105 THEN to_char($1, 'DD-MM-YYYY')
        WHEN 6 THEN to_char($1, 'DD Mon YY') WHEN 106 THEN to_char($1, 'DD Mon YYYY')
        WHEN 7 THEN to_char($1, 'Mon DD, YY') WHEN 107 THEN to_char($1, 'Mon DD, YYYY')
        WHEN 8 THEN to_char($1, 'HH24:MI:SS') WHEN 108 THEN to_char($1, 'HH24:MI:SS')
        WHEN 10 THEN to_char($1, 'MM-DD-YY') WHEN 110 THEN to_char($1, 'MM-DD-YYYY')
        WHEN 11 THEN to_char($1, 'YY/MM/DD') WHEN 111 THEN to_char($1, 'YYYY/MM/DD')
        WHEN 12 THEN to_char($1, 'YYMMDD') WHEN 112 THEN to_char($1, 'YYYYMMDD')
        WHEN 13 THEN to_char($1, 'DD Mon YYYY HH24:MI:SS:MS') WHEN 113 THEN to_char($1, 'DD Mon YYYY HH24:MI:SS:MS')
        WHEN 14 THEN to_char($1, 'HH24:MI:SS:MS') WHEN 114 THEN to_char($1, 'HH24:MI:SS:MS')
        WHEN 20 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS') WHEN 120 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS')
        WHEN 21 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 121 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
        WHEN 23 THEN to_char($1, 'YYYY-MM-DD')
        WHEN 126 THEN to_char($1, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
        ELSE to_char($1, 'Mon DD YYYY FMHH12:MIAM') END $$;

CREATE OR REPLACE FUNCTION tsql_style(d date, style int) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT tsql_style($1::timestamp, $2) $$;

CREATE OR REPLACE FUNCTION tsql_style(s text, style int) RETURNS timestamp
    LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
    d text := split_part(trim($1), ' ', 1);
    t text := nullif(trim(substr(trim($1), length(split_part(trim($1), ' ', 1)) + 1)), '');
    result timestamp;
BEGIN
    IF $1 IS NULL THEN
        RETURN NULL;
    END IF;
    result := CASE $2 % 100
        WHEN 1 THEN to_date(d, 'MM/DD/YYYY') WHEN 3 THEN to_date(d, 'DD/MM/YYYY')
        WHEN 4 THEN to_date(d, 'DD.MM.YYYY') WHEN 5 THEN to_date(d, 'DD-MM-YYYY')
        WHEN 10 THEN to_date(d, 'MM-DD-YYYY') WHEN 11 THEN to_date(d, 'YYYY/MM/DD')
        WHEN 12 THEN to_date(d, 'YYYYMMDD')
        ELSE NULL END;
    IF result IS NULL THEN
        RETURN $1::timestamp;
    END IF;
    IF t IS NOT NULL THEN
        result := result + t::time;
    END IF;
    RETURN result;
END $$;

CREATE OR REPLACE FUNCTION tsql_style(n numeric, style int) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1::text $$;

-- NULL and text functions.
CREATE OR REPLACE FUNCTION isnull(a anycompatible, b anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;
CREATE OR REPLACE FUNCTION len(s text) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE OR REPLACE FUNCTION datalength(s text) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length($1) * 2 $$;
CREATE OR REPLACE FUNCTION datalength(b bytea) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT octet_length($1) $$;
CREATE OR REPLACE FUNCTION charindex(sub text, s text) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT strpos(lower($2), lower($1)) $$;
CREATE OR REPLACE FUNCTION charindex(sub text, s text, start int) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN strpos(lower(substr($2, greatest($3, 1))), lower($1)) = 0 THEN 0
                ELSE strpos(lower(substr($2, greatest($3, 1))), lower($1)) + greatest($3, 1) - 1 END $$;
CREATE OR REPLACE FUNCTION replicate(s text, n int) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT repeat($1, $2) $$;
CREATE OR REPLACE FUNCTION space(n int) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT repeat(' ', $1) $$;
CREATE OR REPLACE FUNCTION stuff(s text, start int, n int, ins text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT overlay($1 placing $4 from $2 for $3) $$;
CREATE OR REPLACE FUNCTION isnumeric(s text) RETURNS int
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $1 ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)\s*$' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION str(n double precision, len int DEFAULT 10, decimals int DEFAULT 0) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT lpad(round($1::numeric, $3)::text, $2) $$;
-- HASHBYTES('MD5', text), the one algorithm the program uses; the text's bytes are taken as UTF-8.
CREATE OR REPLACE FUNCTION hashbytes(algorithm text, s text) RETURNS bytea
    LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
    IF upper($1) <> 'MD5' THEN
        RAISE EXCEPTION 'HASHBYTES algorithm % is not supported by the stand-in', $1;
    END IF;
    RETURN decode(md5(convert_to($2, 'UTF8')), 'hex');
END $$;
CREATE OR REPLACE FUNCTION newid() RETURNS uuid
    LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;
CREATE OR REPLACE FUNCTION round(x double precision, n int) RETURNS double precision
    LANGUAGE sql IMMUTABLE AS $$ SELECT round($1::numeric, $2)::double precision $$;
CREATE OR REPLACE FUNCTION round(x numeric, n int, truncate int) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $3 = 0 THEN round($1, $2) ELSE trunc($1, $2) END $$;
CREATE OR REPLACE FUNCTION square(x double precision) RETURNS double precision
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 * $1 $$;

-- UPDATE ... SET col.WRITE(data, offset, length): data replaces length bytes at offset (0-based);
-- a NULL offset appends, a NULL length replaces the rest.
CREATE OR REPLACE FUNCTION tsql_write(old bytea, data bytea, "offset" bigint, len bigint) RETURNS bytea
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE
        WHEN $3 IS NULL THEN coalesce($1, ''::bytea) || $2
        WHEN $4 IS NULL THEN substr(coalesce($1, ''::bytea), 1, $3::int) || $2
        ELSE overlay(coalesce($1, ''::bytea) placing $2 from ($3 + 1)::int for $4::int) END $$;

-- Server and database information. The stand-in sets tds.database (the login's database) and
-- tds.machine (the machine name) for each connection.
CREATE OR REPLACE FUNCTION db_name() RETURNS text
    LANGUAGE sql STABLE AS $$ SELECT coalesce(nullif(current_setting('tds.database', true), ''), current_database()) $$;
CREATE OR REPLACE FUNCTION tsql_servername() RETURNS text
    LANGUAGE sql STABLE AS $$ SELECT coalesce(nullif(current_setting('tds.machine', true), ''), 'localhost') $$;
CREATE OR REPLACE FUNCTION tsql_version() RETURNS text
    LANGUAGE sql STABLE AS $$
    SELECT 'Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64) Developer Edition (64-bit) (stand-in on ' || version() || ')' $$;
CREATE OR REPLACE FUNCTION tsql_trancount() RETURNS int
    LANGUAGE sql STABLE AS $$ SELECT CASE WHEN now() <> statement_timestamp() THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION serverproperty(name text) RETURNS text
    LANGUAGE sql STABLE AS $$
    SELECT CASE lower($1)
        WHEN 'productversion' THEN '15.0.2000.5'
        WHEN 'productlevel' THEN 'RTM'
        WHEN 'edition' THEN 'Developer Edition (64-bit)'
        WHEN 'engineedition' THEN '3'
        WHEN 'machinename' THEN tsql_servername()
        WHEN 'servername' THEN tsql_servername()
        WHEN 'collation' THEN 'SQL_Latin1_General_CP1_CI_AS'
        WHEN 'isclustered' THEN '0'
        WHEN 'isintegratedsecurityonly' THEN '0'
        ELSE NULL END $$;
CREATE OR REPLACE FUNCTION object_id(name text) RETURNS int
    LANGUAGE sql STABLE AS $$ SELECT to_regclass(lower(replace(replace(replace($1, 'dbo.', ''), '[', ''), ']', '')))::oid::int $$;
CREATE OR REPLACE FUNCTION object_id(name text, kind text) RETURNS int
    LANGUAGE sql STABLE AS $$ SELECT object_id($1) $$;

-- IDENT_CURRENT('table'): the last value of the table's identity column.
CREATE OR REPLACE FUNCTION ident_current(tab text) RETURNS numeric
    LANGUAGE plpgsql STABLE AS $$
DECLARE
    seq text;
    result numeric;
BEGIN
    SELECT pg_get_serial_sequence(c.oid::regclass::text, a.attname) INTO seq
      FROM pg_class c JOIN pg_attribute a ON a.attrelid = c.oid
     WHERE c.oid = to_regclass(lower($1)) AND a.attnum > 0
       AND pg_get_serial_sequence(c.oid::regclass::text, a.attname) IS NOT NULL
     LIMIT 1;
    IF seq IS NULL THEN
        RETURN NULL;
    END IF;
    EXECUTE 'SELECT last_value FROM ' || seq INTO result;
    RETURN result;
END $$;

-- sys.databases: the row the start-up check reads, and beside master (a login without a
-- catalog) the program's database, which SMO's database list finds. PostgreSQL reads from
-- snapshots, so snapshot isolation is on. Names compare without case, as SQL Server's do.
CREATE SCHEMA IF NOT EXISTS sys;
DROP VIEW IF EXISTS sys.databases;
CREATE VIEW sys.databases AS
    SELECT d.name, CASE WHEN d.name = 'master' THEN 1 ELSE 5 END AS database_id, 1::smallint AS snapshot_isolation_state,
           'ON'::varchar(60) AS snapshot_isolation_state_desc, true AS is_read_committed_snapshot_on,
           0::smallint AS state, 'ONLINE'::varchar(60) AS state_desc, 0::smallint AS user_access,
           'MULTI_USER'::varchar(60) AS user_access_desc, 'SIMPLE'::varchar(60) AS recovery_model_desc
      FROM (SELECT db_name()::citext AS name UNION SELECT current_database()::citext) d;

-- sys.tables: the tables of the program's database, where the web database check looks for
-- Web_Info (the web database is served by the same database here).
DROP VIEW IF EXISTS sys.tables;
CREATE VIEW sys.tables AS
    SELECT c.relname::citext AS name, c.oid::int AS object_id
      FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
     WHERE c.relkind IN ('r', 'p') AND n.nspname = current_schema();

-- msdb backup history. Nothing writes it but a backup through the stand-in's own tools; the
-- program's backup check reads it.
CREATE SCHEMA IF NOT EXISTS msdb;
CREATE TABLE IF NOT EXISTS msdb.backupmediaset (
    media_set_id serial PRIMARY KEY,
    media_uuid uuid,
    media_family_count smallint,
    name varchar(128),
    description varchar(255),
    software_name varchar(128),
    is_password_protected boolean,
    is_compressed boolean
);
CREATE TABLE IF NOT EXISTS msdb.backupmediafamily (
    media_set_id int NOT NULL,
    family_sequence_number smallint NOT NULL,
    media_family_id uuid,
    media_count int,
    logical_device_name varchar(128),
    physical_device_name varchar(260),
    device_type smallint,
    physical_block_size int,
    mirror smallint NOT NULL DEFAULT 0,
    PRIMARY KEY (media_set_id, family_sequence_number, mirror)
);
CREATE TABLE IF NOT EXISTS msdb.backupset (
    backup_set_id serial PRIMARY KEY,
    backup_set_uuid uuid NOT NULL DEFAULT gen_random_uuid(),
    media_set_id int NOT NULL,
    first_family_number smallint,
    first_media_number smallint,
    last_family_number smallint,
    last_media_number smallint,
    catalog_family_number smallint,
    catalog_media_number smallint,
    position int,
    expiration_date timestamp,
    software_vendor_id int,
    name varchar(128),
    description varchar(255),
    user_name varchar(128),
    software_major_version smallint,
    software_minor_version smallint,
    software_build_version smallint,
    time_zone smallint,
    mtf_minor_version smallint,
    first_lsn numeric(25,0),
    last_lsn numeric(25,0),
    checkpoint_lsn numeric(25,0),
    database_backup_lsn numeric(25,0),
    database_creation_date timestamp,
    backup_start_date timestamp,
    backup_finish_date timestamp,
    type char(1),
    sort_order smallint,
    code_page smallint,
    compatibility_level smallint,
    database_version int,
    backup_size numeric(20,0),
    database_name citext,
    server_name varchar(128),
    machine_name varchar(128),
    flags int,
    unicode_locale int,
    unicode_compare_style int,
    collation_name varchar(128),
    is_password_protected boolean,
    recovery_model varchar(60),
    has_bulk_logged_data boolean,
    is_snapshot boolean,
    is_readonly boolean,
    is_single_user boolean,
    has_backup_checksums boolean,
    is_damaged boolean,
    begins_log_chain boolean,
    has_incomplete_metadata boolean,
    is_force_offline boolean,
    is_copy_only boolean,
    first_recovery_fork_guid uuid,
    last_recovery_fork_guid uuid,
    fork_point_lsn numeric(25,0),
    database_guid uuid,
    family_guid uuid,
    differential_base_lsn numeric(25,0),
    differential_base_guid uuid,
    compressed_backup_size numeric(20,0),
    key_algorithm varchar(32),
    encryptor_thumbprint bytea,
    encryptor_type varchar(32)
);

CREATE OR REPLACE FUNCTION msdb.sp_delete_database_backuphistory(database_name citext) RETURNS void
    LANGUAGE sql AS $$
    DELETE FROM msdb.backupmediafamily f
     WHERE f.media_set_id IN (SELECT b.media_set_id FROM msdb.backupset b WHERE b.database_name = $1);
    DELETE FROM msdb.backupmediaset m
     WHERE m.media_set_id IN (SELECT b.media_set_id FROM msdb.backupset b WHERE b.database_name = $1);
    DELETE FROM msdb.backupset b WHERE b.database_name = $1;
$$;
