-- The user-defined functions the library's T-SQL calls as dbo.GetFiscalYear and dbo.SplitString.
-- The SQL Server stand-in drops the "dbo." prefix, so they are plain functions in the public
-- schema, and PostgreSQL folds their names to lower case. Safe to run again.

-- getfiscalyear(date): the fiscal year the date falls in, as a four-digit year, named by the year
-- in which it ends. The year ends with the month in the active pal_Setup's financialYearEnd (a
-- month name such as "February" or "Feb", or its number); February when that is empty or unknown.
-- With a February year end, 2023-03-01 .. 2024-02-29 is fiscal year 2024. NULL in, NULL out.
-- BuildDebtorsInvoiceNumber takes RIGHT(dbo.GetFiscalYear(dateOfTransaction), 2).
CREATE OR REPLACE FUNCTION getfiscalyear(p_date timestamp) RETURNS integer
LANGUAGE plpgsql STABLE AS $$
DECLARE
    setting   text;
    end_month integer;
    pos       integer;
BEGIN
    IF p_date IS NULL THEN
        RETURN NULL;
    END IF;
    SELECT lower(trim(financialYearEnd)) INTO setting
      FROM pal_Setup WHERE isActive ORDER BY recId LIMIT 1;
    IF setting ~ '^[0-9]{1,2}$' THEN
        end_month := setting::integer;
    ELSIF length(setting) >= 3 THEN
        pos := strpos('janfebmaraprmayjunjulaugsepoctnovdec', substr(setting, 1, 3));
        IF pos % 3 = 1 THEN
            end_month := (pos + 2) / 3;
        END IF;
    END IF;
    IF end_month IS NULL OR end_month < 1 OR end_month > 12 THEN
        end_month := 2;
    END IF;
    RETURN extract(year FROM p_date)::integer
         + CASE WHEN extract(month FROM p_date)::integer > end_month THEN 1 ELSE 0 END;
END $$;

-- splitstring(list, delimiter): one row per piece of the list, in one column named splitdata
-- (callers write SELECT splitdata FROM dbo.SplitString(x, ',')). NULL or '' gives no rows; pieces
-- are not trimmed.
CREATE OR REPLACE FUNCTION splitstring(p_input text, p_character text)
RETURNS TABLE (splitdata text)
LANGUAGE sql IMMUTABLE AS $$
    SELECT piece
      FROM unnest(string_to_array(p_input, p_character)) AS piece
     WHERE p_input IS NOT NULL AND p_input OPERATOR(pg_catalog.<>) ''
$$;
