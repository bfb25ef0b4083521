-- The stored procedures behind surface data (xData.ProceduresAndSurfaceData, .PublishedAndQueryData
-- and .ChildQueryTablesAndProducts): unpublished items (pal_SurfaceItem
-- with one pal_SurfaceFieldData row per field), published tables publ_<name>, query tables
-- qt_<name>, aggregates and module pick-lists. Each is a PL/pgSQL function of the procedure's name
-- with the callers' parameter names in lower case; the stand-in calls it by name. Safe to run again.
--
-- Field values are shown as text. Result columns that carry a field are named exactly as its
-- surfaceFieldName (quoted; through ss_as when over 63 bytes), since callers index them
-- case-sensitively in places. Results with columns decided at run time come back as a refcursor,
-- which the stand-in fetches.
-- Filter and OrderBy are T-SQL fragments of the callers: they are spliced in as written, with
-- [bracketed] names turned into PostgreSQL's (see ss_fragment). Search is text the user typed,
-- matched anywhere in the shown values. Query and published tables keep their columns in lower
-- case (as T-SQL sent through the stand-in makes them) with the spelling in column comments.

-- ---------------------------------------------------------------------------------- helpers

-- A T-SQL fragment for PostgreSQL: [name] becomes a lower-case identifier (outside string literals).
CREATE OR REPLACE FUNCTION ss_fragment(p_sql text) RETURNS text LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
    tok text;
    r   text := '';
BEGIN
    FOR tok IN SELECT m[1] FROM regexp_matches(coalesce(p_sql, ''), $re$('(?:[^']|'')*'|\[[^\]]*\]|[^'\[]+|.)$re$, 'g') AS m LOOP
        IF left(tok, 1) = '[' THEN
            r := r || quote_ident(lower(substr(tok, 2, length(tok) - 2)));
        ELSE
            r := r || tok;
        END IF;
    END LOOP;
    RETURN r;
END $$;

-- The items of a Cols select list (BuildPublishedSelectColumns): each top-level item's expression
-- for PostgreSQL and the field name it stands for ("publ.[F]" or "(...)[F]").
CREATE OR REPLACE FUNCTION ss_cols(p_cols text, OUT expr text, OUT name text) RETURNS SETOF record
LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
    tok   text;
    depth integer := 0;
    cur   text := '';
    m     text[];
BEGIN
    FOR tok IN SELECT x[1] FROM regexp_matches(coalesce(p_cols, '') || ',', $re$('(?:[^']|'')*'|\[[^\]]*\]|[(),]|[^'\[(),]+)$re$, 'g') AS x LOOP
        IF tok = '(' THEN depth := depth + 1; ELSIF tok = ')' THEN depth := depth - 1; END IF;
        IF tok = ',' AND depth = 0 THEN
            cur := btrim(cur, E' \t\r\n');
            IF cur <> '' THEN
                m := regexp_match(cur, '^(.*\))\s*\[([^\]]+)\]$', 's');
                IF m IS NOT NULL THEN
                    expr := m[1]; name := m[2];
                ELSE
                    expr := cur; name := coalesce((regexp_match(cur, '\[([^\]]+)\]$'))[1], (regexp_match(cur, '([A-Za-z0-9_]+)$'))[1]);
                END IF;
                expr := ss_fragment(expr);
                RETURN NEXT;
            END IF;
            cur := '';
        ELSE
            cur := cur || tok;
        END IF;
    END LOOP;
END $$;

-- The text shown for one field value (pal_SurfaceFieldData d, its look-up l) by field type.
CREATE OR REPLACE FUNCTION ss_field_display(p_type integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE
        WHEN p_type = 4 THEN 'd.surfaceFieldValueNum::text'
        WHEN p_type = 5 THEN 'd.surfaceFieldValueDecimal::text'
        WHEN p_type = 14 THEN 'coalesce(nullif(d.surfaceFieldValueChar, ''''), d.surfaceFieldValueDecimal::text)'
        WHEN p_type IN (6, 9) THEN 'coalesce(l.display, nullif(d.surfaceFieldValueChar, ''''))'
        WHEN p_type = 7 THEN 'to_char(d.surfaceFieldValueDate, ''YYYY-MM-DD'')'
        WHEN p_type = 34 THEN 'to_char(d.surfaceFieldValueDate, ''YYYY-MM-DD HH24:MI'')'
        WHEN p_type = 15 THEN 'to_char(d.surfaceFieldValueTime, ''HH24:MI'')'
        WHEN p_type = 8 THEN 'CASE WHEN d.surfaceFieldValueBool THEN ''1'' WHEN NOT d.surfaceFieldValueBool THEN ''0'' END'
        WHEN p_type = 30 THEN '(SELECT string_agg(lk.display, ''; '' ORDER BY lk.recId) FROM pal_SurfaceLookup lk WHERE lk.recId::text = ANY (string_to_array(d.surfaceFieldValueChar, '','')))'
        WHEN p_type = 26 THEN '(SELECT string_agg(lk.display, '', '' ORDER BY lk.recId) FROM pal_SurfaceLookup lk WHERE lk.recId::text IN (SELECT split_part(x, ''~R~'', 1) FROM unnest(string_to_array(d.surfaceFieldValueChar, ''~|~'')) x))'
        ELSE 'd.surfaceFieldValueChar' END $$;

-- One item's value of one field as text (NULL when it has none).
CREATE OR REPLACE FUNCTION ss_item_value(p_item integer, p_field integer) RETURNS text LANGUAGE plpgsql STABLE AS $$
DECLARE
    v text;
BEGIN
    EXECUTE format('SELECT %s FROM pal_SurfaceFieldData d LEFT JOIN pal_SurfaceLookup l ON l.recId = d.surfaceFieldLookupID'
                   ' WHERE d.surfaceItemId = $1 AND d.surfaceFieldID = $2 ORDER BY d.recId DESC LIMIT 1',
                   ss_field_display((SELECT surfaceFieldTypeId FROM pal_SurfaceField WHERE recId = p_field)))
       INTO v USING p_item, p_field;
    RETURN v;
END $$;

-- The child items (ParentSurfaceItemId field) of an item.
CREATE OR REPLACE FUNCTION ss_children(p_parent integer) RETURNS TABLE (item integer, surface integer) LANGUAGE sql STABLE AS $$
    SELECT d.surfaceItemId, d.surfaceId FROM pal_SurfaceFieldData d JOIN pal_SurfaceField f ON f.recId = d.surfaceFieldID
     WHERE f.surfaceFieldName = 'ParentSurfaceItemId' AND d.surfaceFieldValueNum = p_parent $$;

-- Text that is a number, as a number; anything else NULL.
CREATE OR REPLACE FUNCTION ss_number(p text) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN btrim(p) ~ '^[-+]?[0-9]*\.?[0-9]+$' THEN btrim(p)::numeric END $$;

-- The column of a field in its surface's query table: its lower-case name, cut at 63 bytes as
-- PostgreSQL cuts names. Of two fields whose names would be cut alike, the one whose name sorts
-- later gets the first 54 bytes and 8 hex digits of the name's md5 instead (ss_colname reads it back).
CREATE OR REPLACE FUNCTION ss_ident(p_surface integer, p_name text) RETURNS text LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN length(p_name) > 63 AND EXISTS (SELECT 1 FROM pal_SurfaceField sf WHERE sf.surfaceId = p_surface AND sf.isActive
                        AND left(lower(sf.surfaceFieldName), 63) OPERATOR(pg_catalog.=) left(lower(p_name), 63)
                        AND lower(sf.surfaceFieldName) OPERATOR(pg_catalog.<) lower(p_name))
                THEN left(lower(p_name), 54) || '_' || left(md5(lower(p_name)), 8) ELSE left(lower(p_name), 63) END $$;

-- The unpublished items of a surface pivoted into one row per item: inner_sql has the key columns
-- itemid, surfaceid, isactive, userlink and one lower-case column per field (fields of types that
-- hold a value: not Tab, Group, Grid, HeaderGroup, Placeholder); outer_list names them back
-- (itemID, recId, surfaceId, isActive, then the surfaceFieldName spellings) over alias p;
-- search_expr is the fields' text for a search. A field named ParentSurfaceItemId stays a number.
CREATE OR REPLACE FUNCTION ss_surface_pivot(p_surface integer, p_grid_only boolean DEFAULT false,
    OUT inner_sql text, OUT outer_list text, OUT search_expr text, OUT names text[])
LANGUAGE plpgsql STABLE AS $$
DECLARE
    f    record;
    cols text := '';
    outs text := '';
    srch text := '';
BEGIN
    names := ARRAY[]::text[];
    FOR f IN SELECT * FROM (
                 SELECT DISTINCT ON (lower(sf.surfaceFieldName)) sf.recId, sf.surfaceFieldName AS fname, sf.surfaceFieldTypeId AS ftype, sf.sequence AS seq
                   FROM pal_SurfaceField sf
                  WHERE sf.surfaceId = p_surface AND sf.isActive AND coalesce(sf.surfaceFieldName, '') <> ''
                    AND sf.surfaceFieldTypeId NOT IN (1, 2, 11, 16, 19)
                    AND (NOT p_grid_only OR sf.isGrid OR sf.surfaceFieldName = 'ParentSurfaceItemId')
                  ORDER BY lower(sf.surfaceFieldName), sf.sequence, sf.recId) x
             ORDER BY seq, recId LOOP
        cols := cols || format(', max(CASE WHEN d.surfaceFieldID = %s THEN %s END) AS %I', f.recId,
                               CASE WHEN lower(f.fname) = 'parentsurfaceitemid' THEN 'd.surfaceFieldValueNum' ELSE ss_field_display(f.ftype) END,
                               ss_ident(p_surface, f.fname));
        outs := outs || format(', p.%I AS %I', ss_ident(p_surface, f.fname), ss_as(f.fname));
        srch := srch || format(', p.%I', ss_ident(p_surface, f.fname));
        names := names || f.fname;
    END LOOP;
    inner_sql := format('SELECT si.recId AS itemid, si.surfaceId AS surfaceid, si.isActive AS isactive, si.userLink AS userlink%s'
                        ' FROM pal_SurfaceItem si LEFT JOIN pal_SurfaceFieldData d ON d.surfaceItemId = si.recId'
                        ' LEFT JOIN pal_SurfaceLookup l ON l.recId = d.surfaceFieldLookupID'
                        ' WHERE si.surfaceId = %s AND NOT coalesce(si.isDeleted, false) GROUP BY si.recId', cols, p_surface);
    outer_list := 'p.itemid AS "itemID", p.itemid AS "recId", p.surfaceid AS "surfaceId", p.isactive AS "isActive"' || outs;
    search_expr := 'concat_ws('' '', NULL::text' || srch || ')';
END $$;

-- The table of a surface with a prefix (qt_ or publ_), as PostgreSQL names it; NULL when the
-- surface or its table does not exist.
CREATE OR REPLACE FUNCTION ss_surface_table(p_surface integer, p_prefix text) RETURNS text LANGUAGE sql STABLE AS $$
    SELECT c.relname::text FROM pal_Surface s
      JOIN pg_catalog.pg_class c ON c.relname = lower(p_prefix || s.name) AND c.relkind = 'r'
      JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace AND n.nspname = 'public'
     WHERE s.recId = p_surface
     LIMIT 1 $$;

-- A table's columns over alias q, each named back to its spelling (column comment): list for a
-- SELECT, search for a search over its text columns. Mode 'nozeroes' shows text zeros as '';
-- mode 'grid' keeps the key columns and the surface's grid fields.
CREATE OR REPLACE FUNCTION ss_table_cols(p_table text, p_mode text, p_surface integer, OUT list text, OUT search text)
LANGUAGE sql STABLE AS $$
    SELECT string_agg(format(CASE WHEN p_mode = 'nozeroes' AND t.typname = 'text'
                                  THEN 'CASE WHEN q.%1$I ~ ''^-?0+(\.0+)?$'' THEN '''' ELSE q.%1$I END AS %2$I'
                                  ELSE 'q.%1$I AS %2$I' END,
                             a.attname, ss_as(ss_colname(a.attrelid, a.attnum, a.attname))), ', ' ORDER BY a.attnum),
           'concat_ws('' '', NULL::text' || coalesce(string_agg(format(', q.%I', a.attname), '' ORDER BY a.attnum) FILTER (WHERE t.typname = 'text'), '') || ')'
      FROM pg_catalog.pg_attribute a
      JOIN pg_catalog.pg_type t ON t.oid = a.atttypid
     WHERE a.attrelid = format('public.%I', p_table)::regclass AND a.attnum > 0 AND NOT a.attisdropped
       AND (p_mode <> 'grid' OR a.attname::text IN ('itemid', 'surfaceid', 'isactive', 'parentsurfaceitemid')
            OR EXISTS (SELECT 1 FROM pal_SurfaceField sf WHERE sf.surfaceId = p_surface AND sf.isGrid AND sf.isActive
                          AND ss_ident(p_surface, sf.surfaceFieldName) OPERATOR(pg_catalog.=) a.attname::text)) $$;

-- An empty result for a call about a surface that has no data (unknown id, no table).
CREATE OR REPLACE FUNCTION ss_empty() RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    c refcursor;
BEGIN
    OPEN c FOR SELECT NULL::integer AS "itemID" WHERE false;
    RETURN c;
END $$;

-- " AND (<filter>)" for a caller's Filter, '' for none.
CREATE OR REPLACE FUNCTION ss_filter(p_filter text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN btrim(coalesce(p_filter, '')) = '' THEN '' ELSE ' AND (' || ss_fragment(p_filter) || ')' END $$;

-- " ORDER BY <order>" for a caller's OrderBy, else the default order.
CREATE OR REPLACE FUNCTION ss_order(p_order text, p_default text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT ' ORDER BY ' || CASE WHEN btrim(coalesce(p_order, '')) = '' THEN p_default ELSE ss_fragment(p_order) END $$;

-- ------------------------------------------------------- A. unpublished data (pal_SurfaceFieldData)

-- Active items of the surface (of one user when UserLink is given) that pass the filter.
CREATE OR REPLACE FUNCTION sp_GetSurfaceDataCount(surfaceid integer, userlink integer DEFAULT 0, filter text DEFAULT '')
RETURNS TABLE ("Count" integer) LANGUAGE plpgsql AS $$
DECLARE
    pv record;
BEGIN
    pv := ss_surface_pivot(surfaceid);
    RETURN QUERY EXECUTE format('SELECT count(*)::integer FROM (%s) p WHERE p.isactive AND ($1 = 0 OR p.userlink = $1)%s',
                                pv.inner_sql, ss_filter(filter)) USING coalesce(userlink, 0);
END $$;

-- One page (StartIndex rows skipped, MaxRows rows) of the active items, newest first unless
-- OrderBy says otherwise.
CREATE OR REPLACE FUNCTION sp_GetSurfaceDataPaged(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0)
RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_surface_pivot(surfaceid);
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE p.isactive AND ($1 = 0 OR p.userlink = $1)'
                              ' AND ($2 = '''' OR %s ILIKE ''%%'' || $2 || ''%%'')%s%s OFFSET $3 LIMIT $4',
                              pv.outer_list, pv.inner_sql, pv.search_expr, ss_filter(filter), ss_order(orderby, 'p.itemid DESC'))
        USING coalesce(userlink, 0), coalesce(search, ''), greatest(coalesce(startindex, 0), 0), CASE WHEN maxrows > 0 THEN maxrows END;
    RETURN c;
END $$;

-- Every active item of the surface.
CREATE OR REPLACE FUNCTION sp_GetSurfaceData(surfaceid integer) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_surface_pivot(surfaceid);
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE p.isactive ORDER BY p.itemid', pv.outer_list, pv.inner_sql);
    RETURN c;
END $$;

-- Every item of the surface; only the active ones when activeOnly is '1'.
CREATE OR REPLACE FUNCTION sp_GetSurfaceDataAll(surfaceid integer, activeonly text DEFAULT '1') RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_surface_pivot(surfaceid);
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE ($1 <> ''1'' OR p.isactive) ORDER BY p.itemid', pv.outer_list, pv.inner_sql)
        USING coalesce(activeonly, '1');
    RETURN c;
END $$;

-- The grid fields of one item.
CREATE OR REPLACE FUNCTION sp_GetSurfaceItemGridData(surfaceid integer, surfaceitemid integer) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_surface_pivot(surfaceid, true);
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE p.itemid = $1', pv.outer_list, pv.inner_sql) USING surfaceitemid;
    RETURN c;
END $$;

-- All fields of one item, one row.
CREATE OR REPLACE FUNCTION sp_GetSurfaceItemData(surfaceid integer, surfaceitemid integer) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_surface_pivot(surfaceid);
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE p.itemid = $1', pv.outer_list, pv.inner_sql) USING surfaceitemid;
    RETURN c;
END $$;

-- --------------------------------------------------------------------- B. field aggregations

-- The numbers an aggregation works on: the values, on item surfaceItemId, of the fields that
-- actionValue names ('|' or ',' separated field names or recIds), in the order named.
CREATE OR REPLACE FUNCTION ss_item_numbers(p_item integer, p_action text) RETURNS TABLE (pos bigint, value numeric)
LANGUAGE sql STABLE AS $$
    SELECT n.pos, ss_number(ss_item_value(p_item, f.recId))
      FROM regexp_split_to_table(coalesce(p_action, ''), '[|,]') WITH ORDINALITY AS n(ref, pos)
      JOIN pal_SurfaceItem si ON si.recId = p_item
      JOIN pal_SurfaceField f ON f.surfaceId = si.surfaceId
       AND (f.surfaceFieldName = btrim(n.ref) OR f.recId::text OPERATOR(pg_catalog.=) btrim(n.ref))
     WHERE btrim(n.ref) <> '' $$;

-- Sum of the named values.
CREATE OR REPLACE FUNCTION sp_GetSurfaceFieldAggregateSUM(surfaceitemid integer, actionvalue text) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(value), 0) FROM ss_item_numbers(surfaceitemid, actionvalue) $$;

-- The first named value less the others.
CREATE OR REPLACE FUNCTION sp_GetSurfaceFieldAggregateDIFF(surfaceitemid integer, actionvalue text) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(CASE WHEN pos = (SELECT min(pos) FROM ss_item_numbers(surfaceitemid, actionvalue)) THEN value ELSE -value END), 0)
      FROM ss_item_numbers(surfaceitemid, actionvalue) $$;

-- How many named marks are a distinction (80 and up), a pass (50 and up), a fail (under 50).
CREATE OR REPLACE FUNCTION sp_GetSurfaceFieldAggregateDISTINCTION(surfaceitemid integer, actionvalue text) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT count(*) FILTER (WHERE value >= 80)::numeric FROM ss_item_numbers(surfaceitemid, actionvalue) $$;

CREATE OR REPLACE FUNCTION sp_GetSurfaceFieldAggregatePASSED(surfaceitemid integer, actionvalue text) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT count(*) FILTER (WHERE value >= 50)::numeric FROM ss_item_numbers(surfaceitemid, actionvalue) $$;

CREATE OR REPLACE FUNCTION sp_GetSurfaceFieldAggregateFAILED(surfaceitemid integer, actionvalue text) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT count(*) FILTER (WHERE value < 50)::numeric FROM ss_item_numbers(surfaceitemid, actionvalue) $$;

-- Sum of one field over the active items of a surface under one parent item.
CREATE OR REPLACE FUNCTION sp_GetSurfaceAggrSum(surfaceid integer, surfacefieldid integer, parentsurfaceitemid integer) RETURNS TABLE ("Value" numeric)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(ss_number(ss_item_value(si.recId, $2))), 0)
      FROM pal_SurfaceItem si
     WHERE si.surfaceId = $1 AND si.isActive AND NOT coalesce(si.isDeleted, false)
       AND si.recId IN (SELECT c.item FROM ss_children($3) c) $$;

-- ----------------------------------------------------------- C. published surfaces (publ_<name>)

-- The published rows of a surface as the callers' Cols show them: inner query over alias publ
-- (active rows of the surface, of one user when UserLink is given, the filter) with lower-case
-- names, and the outer list naming them back over alias p.
CREATE OR REPLACE FUNCTION ss_published(p_surface integer, p_cols text, p_filter text, p_userlink integer, p_where text,
    OUT inner_sql text, OUT outer_list text, OUT search_expr text)
LANGUAGE plpgsql STABLE AS $$
DECLARE
    tbl  text := ss_surface_table(p_surface, 'publ_');
    col  record;
    ins  text := '';
    outs text := '';
    srch text := '';
BEGIN
    IF tbl IS NULL THEN
        RETURN;
    END IF;
    FOR col IN SELECT * FROM ss_cols(p_cols) LOOP
        ins := ins || format('%s AS %I, ', col.expr, lower(col.name));
        outs := outs || format('p.%I AS %I, ', lower(col.name), ss_as(col.name));
        srch := srch || format(', p.%I', lower(col.name));
    END LOOP;
    inner_sql := format('SELECT %spubl.itemid, publ.recid, publ.surfaceid, publ.isactive'
                        ' FROM (SELECT t.*, si.userLink AS ss_userlink FROM %I t LEFT JOIN pal_SurfaceItem si ON si.recId = t.itemid) publ'
                        ' WHERE publ.surfaceid = %s AND publ.isactive AND (%s = 0 OR publ.ss_userlink = %s)%s%s',
                        ins, tbl, p_surface, coalesce(p_userlink, 0), coalesce(p_userlink, 0), coalesce(p_where, ''), ss_filter(p_filter));
    outer_list := outs || 'p.itemid AS "itemID", p.recid AS "recId", p.surfaceid AS "surfaceId", p.isactive AS "isActive"';
    search_expr := 'concat_ws('' '', NULL::text' || srch || ')';
END $$;

CREATE OR REPLACE FUNCTION ss_published_count(p_surface integer, p_userlink integer, p_filter text, p_search text, p_cols text)
RETURNS TABLE ("Count" integer) LANGUAGE plpgsql AS $$
DECLARE
    pv record;
BEGIN
    pv := ss_published(p_surface, p_cols, p_filter, p_userlink, '');
    IF pv.inner_sql IS NULL THEN
        RETURN QUERY SELECT 0;
        RETURN;
    END IF;
    RETURN QUERY EXECUTE format('SELECT count(*)::integer FROM (%s) p WHERE $1 = '''' OR %s ILIKE ''%%'' || $1 || ''%%''',
                                pv.inner_sql, pv.search_expr) USING coalesce(p_search, '');
END $$;

CREATE OR REPLACE FUNCTION ss_published_page(p_surface integer, p_start integer, p_max integer, p_order text, p_search text,
    p_userlink integer, p_filter text, p_cols text) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_published(p_surface, p_cols, p_filter, p_userlink, '');
    IF pv.inner_sql IS NULL THEN
        RETURN ss_empty();
    END IF;
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p WHERE $1 = '''' OR %s ILIKE ''%%'' || $1 || ''%%''%s OFFSET $2 LIMIT $3',
                              pv.outer_list, pv.inner_sql, pv.search_expr, ss_order(p_order, 'p.itemid DESC'))
        USING coalesce(p_search, ''), greatest(coalesce(p_start, 0), 0), CASE WHEN p_max > 0 THEN p_max END;
    RETURN c;
END $$;

-- Published rows counted as shown (Cols), of the user link; the All variant counts every user's.
CREATE OR REPLACE FUNCTION sp_GetPublishedSurfaceDataCount(surfaceid integer, userlink integer DEFAULT 0, filter text DEFAULT '',
    search text DEFAULT '', userid integer DEFAULT 0, cols text DEFAULT '') RETURNS TABLE ("Count" integer) LANGUAGE sql AS $$
    SELECT * FROM ss_published_count(surfaceid, userlink, filter, search, cols) $$;

CREATE OR REPLACE FUNCTION sp_GetPublishedSurfaceDataCountAll(surfaceid integer, userlink integer DEFAULT 0, filter text DEFAULT '',
    search text DEFAULT '', userid integer DEFAULT 0, cols text DEFAULT '') RETURNS TABLE ("Count" integer) LANGUAGE sql AS $$
    SELECT * FROM ss_published_count(surfaceid, 0, filter, search, cols) $$;

-- One page of published rows: the Cols columns, then itemID, recId, surfaceId, isActive.
CREATE OR REPLACE FUNCTION sp_GetPublishedSurfaceDataPaged(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0,
    showallfields boolean DEFAULT false, cols text DEFAULT '') RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_published_page(surfaceid, startindex, maxrows, orderby, search, userlink, filter, cols) $$;

CREATE OR REPLACE FUNCTION sp_GetPublishedSurfaceDataPagedAll(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0,
    showallfields boolean DEFAULT false, cols text DEFAULT '') RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_published_page(surfaceid, startindex, maxrows, orderby, search, 0, filter, cols) $$;

CREATE OR REPLACE FUNCTION sp_GetCustomOrderListDataPaged(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0,
    showallfields boolean DEFAULT false, cols text DEFAULT '') RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_published_page(surfaceid, startindex, maxrows, orderby, search, userlink, filter, cols) $$;

-- The active published rows under one parent item (RowLimit rows when above 0), oldest first
-- unless OrderBy says otherwise.
CREATE OR REPLACE FUNCTION sp_GetChildPublishedSurfaceData(surfaceid integer, parentsurfaceitemid integer, rowlimit integer DEFAULT 0,
    userid integer DEFAULT 0, cols text DEFAULT '', orderby text DEFAULT '') RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    pv record;
    c  refcursor;
BEGIN
    pv := ss_published(surfaceid, cols, '', 0, format(' AND publ.parentsurfaceitemid = %s', coalesce(parentsurfaceitemid, 0)));
    IF pv.inner_sql IS NULL OR NOT EXISTS (SELECT 1 FROM pg_catalog.pg_attribute a WHERE a.attrelid = format('public.%I', ss_surface_table(surfaceid, 'publ_'))::regclass
                                              AND a.attname = 'parentsurfaceitemid' AND NOT a.attisdropped) THEN
        RETURN ss_empty();
    END IF;
    OPEN c FOR EXECUTE format('SELECT %s FROM (%s) p%s LIMIT $1', pv.outer_list, pv.inner_sql, ss_order(orderby, 'p.itemid'))
        USING CASE WHEN rowlimit > 0 THEN rowlimit END;
    RETURN c;
END $$;

-- ------------------------------------------------------------------ D. query tables (qt_<name>)

-- (Re)creates qt_<name>: itemID, surfaceId, isActive, ParentSurfaceItemId and one text column per
-- field, filled with the surface's unpublished items.
CREATE OR REPLACE FUNCTION sp_CreateSurfaceQueryTable(surfaceid integer, userlink integer DEFAULT 0, userid integer DEFAULT 0)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    sname text := (SELECT s.name FROM pal_Surface s WHERE s.recId = surfaceid);
    tbl   text;
    pv    record;
    defs  text := '';
    f     text;
    cols  text := '';
BEGIN
    IF sname IS NULL OR sname !~ '^[A-Za-z0-9_]+$' THEN
        RETURN;
    END IF;
    tbl := lower('qt_' || sname);
    pv := ss_surface_pivot(surfaceid);
    FOREACH f IN ARRAY pv.names LOOP
        IF lower(f) <> 'parentsurfaceitemid' THEN
            defs := defs || format(', %I text', ss_ident(surfaceid, f));
            cols := cols || format(', p.%I', ss_ident(surfaceid, f));
        END IF;
    END LOOP;
    EXECUTE format('DROP TABLE IF EXISTS %I', tbl);
    EXECUTE format('CREATE TABLE %I (itemid integer PRIMARY KEY, surfaceid integer, isactive boolean, parentsurfaceitemid integer%s)', tbl, defs);
    EXECUTE format('COMMENT ON COLUMN %1$I.itemid IS ''itemID''; COMMENT ON COLUMN %1$I.surfaceid IS ''surfaceId'';'
                   ' COMMENT ON COLUMN %1$I.isactive IS ''isActive''; COMMENT ON COLUMN %1$I.parentsurfaceitemid IS ''ParentSurfaceItemId''', tbl);
    FOREACH f IN ARRAY pv.names LOOP
        IF lower(f) <> 'parentsurfaceitemid' THEN
            EXECUTE format('COMMENT ON COLUMN %I.%I IS %L', tbl, ss_ident(surfaceid, f), f);
        END IF;
    END LOOP;
    EXECUTE format('INSERT INTO %I SELECT p.itemid, p.surfaceid, p.isactive, %s%s FROM (%s) p', tbl,
                   CASE WHEN 'parentsurfaceitemid' = ANY (SELECT lower(x) FROM unnest(pv.names) x) THEN 'p.parentsurfaceitemid' ELSE 'NULL' END,
                   cols, pv.inner_sql);
END $$;

-- Refreshes one item's row of the query table (made first when missing) from its current values.
CREATE OR REPLACE FUNCTION sp_SaveSurfaceItemQueryTable(surfaceid integer, userlink integer DEFAULT 0, userid integer DEFAULT 0, itemid integer DEFAULT 0)
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    tbl  text := ss_surface_table(surfaceid, 'qt_');
    pv   record;
    ins  text := 'itemid, surfaceid, isactive';
    sel  text := 'p.itemid, p.surfaceid, p.isactive';
    f    text;
BEGIN
    IF tbl IS NULL THEN
        PERFORM sp_CreateSurfaceQueryTable(surfaceid, userlink, userid);
        RETURN;
    END IF;
    pv := ss_surface_pivot(surfaceid);
    FOREACH f IN ARRAY pv.names LOOP
        IF EXISTS (SELECT 1 FROM pg_catalog.pg_attribute a WHERE a.attrelid = format('public.%I', tbl)::regclass
                      AND a.attname::text OPERATOR(pg_catalog.=) ss_ident(surfaceid, f) AND NOT a.attisdropped) THEN
            ins := ins || format(', %I', ss_ident(surfaceid, f));
            sel := sel || format(', p.%I', ss_ident(surfaceid, f));
        END IF;
    END LOOP;
    EXECUTE format('DELETE FROM %I WHERE itemid = $1', tbl) USING itemid;
    EXECUTE format('INSERT INTO %I (%s) SELECT %s FROM (%s) p WHERE p.itemid = $1', tbl, ins, sel, pv.inner_sql) USING itemid;
END $$;

-- Removes one item's row from the query table.
CREATE OR REPLACE FUNCTION sp_DeleteSurfaceItemQueryTable(surfaceid integer, itemid integer) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    tbl text := ss_surface_table(surfaceid, 'qt_');
BEGIN
    IF tbl IS NOT NULL THEN
        EXECUTE format('DELETE FROM %I WHERE itemid = $1', tbl) USING itemid;
    END IF;
END $$;

-- Ranks the query table's rows on the source field (highest first) into the rank field, within
-- groups of the group-by column when one is given. The source may be a field recId or name.
CREATE OR REPLACE FUNCTION sp_UpdateQueryTableRankData(surfaceid integer, rankfieldname text, rankfieldsource text, rankfieldgroupby text DEFAULT '')
RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    tbl    text := ss_surface_table(surfaceid, 'qt_');
    source text := coalesce((SELECT sf.surfaceFieldName FROM pal_SurfaceField sf WHERE sf.recId::text OPERATOR(pg_catalog.=) btrim(rankfieldsource)), rankfieldsource);
BEGIN
    IF tbl IS NULL OR coalesce(rankfieldname, '') = '' OR coalesce(source, '') = '' THEN
        RETURN;
    END IF;
    EXECUTE format('UPDATE %1$I q SET %2$I = r.rnk FROM (SELECT itemid, rank() OVER (%4$s ORDER BY ss_number(%3$I) DESC NULLS LAST)::text AS rnk FROM %1$I) r'
                   ' WHERE q.itemid = r.itemid', tbl, ss_ident(surfaceid, rankfieldname), ss_ident(surfaceid, source),
                   CASE WHEN coalesce(btrim(rankfieldgroupby), '') = '' THEN '' ELSE format('PARTITION BY %I', ss_ident(surfaceid, btrim(rankfieldgroupby))) END);
END $$;

-- Sets a Label field of an item to a text (its pal_SurfaceFieldData row made when missing).
CREATE OR REPLACE FUNCTION ss_set_label(p_item integer, p_surface integer, p_field integer, p_value text) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE pal_SurfaceFieldData SET surfaceFieldValueChar = p_value WHERE surfaceItemId = p_item AND surfaceFieldID = p_field;
    IF NOT FOUND THEN
        INSERT INTO pal_SurfaceFieldData (surfaceId, surfaceItemId, surfaceFieldID, surfaceFieldValueChar) VALUES (p_surface, p_item, p_field, p_value);
    END IF;
END $$;

-- Label fields (type 29) show a field of another surface (relationalSurface = its id,
-- relationalFields = the field's recId) of the parent item. This copies the source item's values
-- into the labels of its children.
CREATE OR REPLACE FUNCTION sp_SetItemLabelValues(srcitemid integer, srcsurfaceid integer) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    r record;
BEGIN
    FOR r IN SELECT c.item, c.surface, lf.recId AS label, lf.relationalFields AS source
               FROM ss_children(srcitemid) c
               JOIN pal_SurfaceField lf ON lf.surfaceId = c.surface AND lf.surfaceFieldTypeId = 29 AND lf.isActive
                AND lf.relationalSurface = srcsurfaceid::text AND lf.relationalFields ~ '^[0-9]+$' LOOP
        PERFORM ss_set_label(r.item, r.surface, r.label, ss_item_value(srcitemid, r.source::integer));
    END LOOP;
END $$;

-- The same for the labels of one item, from its own parent item.
CREATE OR REPLACE FUNCTION sp_SetItemLabelValuesSelf(itemid integer, surfaceid integer) RETURNS void LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    parent integer := (SELECT d.surfaceFieldValueNum FROM pal_SurfaceFieldData d JOIN pal_SurfaceField f ON f.recId = d.surfaceFieldID
                        WHERE d.surfaceItemId = itemid AND f.surfaceFieldName = 'ParentSurfaceItemId' LIMIT 1);
    r      record;
BEGIN
    IF parent IS NULL THEN
        RETURN;
    END IF;
    FOR r IN SELECT lf.recId AS label, lf.relationalFields AS source FROM pal_SurfaceField lf
              WHERE lf.surfaceId = surfaceid AND lf.surfaceFieldTypeId = 29 AND lf.isActive AND lf.relationalFields ~ '^[0-9]+$' LOOP
        PERFORM ss_set_label(itemid, surfaceid, r.label, ss_item_value(parent, r.source::integer));
    END LOOP;
END $$;

-- Active query-table rows of the surface (of one user when UserLink is given) that pass the
-- filter and the search.
CREATE OR REPLACE FUNCTION ss_query_where(p_table text, p_search_expr text, p_filter text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT format(' FROM (SELECT t.*, si.userLink AS ss_userlink FROM %I t LEFT JOIN pal_SurfaceItem si ON si.recId = t.itemid) q'
                  ' WHERE q.isactive AND ($1 = 0 OR q.ss_userlink = $1)'
                  ' AND ($2 = '''' OR %s ILIKE ''%%'' || $2 || ''%%'')%s', p_table, p_search_expr, ss_filter(p_filter)) $$;

CREATE OR REPLACE FUNCTION sp_GetSurfaceQueryDataCount(surfaceid integer, userlink integer DEFAULT 0, filter text DEFAULT '', search text DEFAULT '')
RETURNS TABLE ("Count" integer) LANGUAGE plpgsql AS $$
DECLARE
    tbl text := ss_surface_table(surfaceid, 'qt_');
    tc  record;
BEGIN
    IF tbl IS NULL THEN
        RETURN QUERY SELECT 0;
        RETURN;
    END IF;
    tc := ss_table_cols(tbl, '', surfaceid);
    RETURN QUERY EXECUTE 'SELECT count(*)::integer' || ss_query_where(tbl, tc.search, filter) USING coalesce(userlink, 0), coalesce(search, '');
END $$;

CREATE OR REPLACE FUNCTION ss_query_page(p_surface integer, p_start integer, p_max integer, p_order text, p_search text,
    p_userlink integer, p_filter text, p_mode text) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    tbl text := ss_surface_table(p_surface, 'qt_');
    tc  record;
    c   refcursor;
BEGIN
    IF tbl IS NULL THEN
        RETURN ss_empty();
    END IF;
    tc := ss_table_cols(tbl, p_mode, p_surface);
    OPEN c FOR EXECUTE 'SELECT ' || tc.list || ss_query_where(tbl, tc.search, p_filter) || ss_order(p_order, 'q.itemid DESC') || ' OFFSET $3 LIMIT $4'
        USING coalesce(p_userlink, 0), coalesce(p_search, ''), greatest(coalesce(p_start, 0), 0), CASE WHEN p_max > 0 THEN p_max END;
    RETURN c;
END $$;

-- One page of the query table (every column of it).
CREATE OR REPLACE FUNCTION sp_GetSurfaceQueryDataPaged(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0,
    showallfields boolean DEFAULT false) RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_query_page(surfaceid, startindex, maxrows, orderby, search, userlink, filter, '') $$;

-- The same with zero values shown empty.
CREATE OR REPLACE FUNCTION sp_GetSurfaceQueryDataPagedNoZeroes(surfaceid integer, startindex integer DEFAULT 0, maxrows integer DEFAULT 0,
    orderby text DEFAULT '', search text DEFAULT '', userlink integer DEFAULT 0, filter text DEFAULT '', userid integer DEFAULT 0,
    showallfields boolean DEFAULT false) RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_query_page(surfaceid, startindex, maxrows, orderby, search, userlink, filter, 'nozeroes') $$;

-- One item's row of the query table.
CREATE OR REPLACE FUNCTION sp_GetSurfaceQueryItemData(surfaceid integer, surfaceitemid integer) RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    tbl text := ss_surface_table(surfaceid, 'qt_');
    c   refcursor;
BEGIN
    IF tbl IS NULL THEN
        RETURN ss_empty();
    END IF;
    OPEN c FOR EXECUTE format('SELECT %s FROM %I q WHERE q.itemid = $1', (ss_table_cols(tbl, '', surfaceid)).list, tbl) USING surfaceitemid;
    RETURN c;
END $$;

CREATE OR REPLACE FUNCTION ss_query_children(p_surface integer, p_parent integer, p_limit integer, p_filter text, p_mode text)
RETURNS refcursor LANGUAGE plpgsql AS $$
DECLARE
    tbl text := ss_surface_table(p_surface, 'qt_');
    c   refcursor;
BEGIN
    IF tbl IS NULL THEN
        RETURN ss_empty();
    END IF;
    OPEN c FOR EXECUTE format('SELECT %s FROM %I q WHERE q.parentsurfaceitemid = $1 AND q.isactive%s ORDER BY q.itemid LIMIT $2',
                              (ss_table_cols(tbl, p_mode, p_surface)).list, tbl, ss_filter(p_filter))
        USING p_parent, CASE WHEN p_limit > 0 THEN p_limit END;
    RETURN c;
END $$;

-- The active rows under one parent item, oldest first (callers take the last as the latest),
-- RowLimit rows when above 0; only the grid columns with GridOnly.
CREATE OR REPLACE FUNCTION sp_GetChildSurfaceQueryData(surfaceid integer, parentsurfaceitemid integer, rowlimit integer DEFAULT 0,
    filter text DEFAULT '', gridonly boolean DEFAULT false) RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_query_children(surfaceid, parentsurfaceitemid, rowlimit, filter, CASE WHEN gridonly THEN 'grid' ELSE '' END) $$;

CREATE OR REPLACE FUNCTION sp_GetChildSurfaceQueryDataNoZeroes(surfaceid integer, parentsurfaceitemid integer, rowlimit integer DEFAULT 0)
RETURNS refcursor LANGUAGE sql AS $$
    SELECT ss_query_children(surfaceid, parentsurfaceitemid, rowlimit, '', 'nozeroes') $$;

-- The rows under one parent summed per group: the number fields (Number, Decimal, Formula) added
-- up for each set of the other fields' values.
CREATE OR REPLACE FUNCTION sp_GetChildSurfaceQueryDataSummarized(surfaceid integer, parentsurfaceitemid integer, rowlimit integer DEFAULT 0)
RETURNS refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    tbl    text := ss_surface_table(surfaceid, 'qt_');
    groups text := 'q.parentsurfaceitemid';
    sel    text := 'q.parentsurfaceitemid AS "ParentSurfaceItemId"';
    r      record;
    c      refcursor;
BEGIN
    IF tbl IS NULL THEN
        RETURN ss_empty();
    END IF;
    FOR r IN SELECT a.attname::text AS col, ss_colname(a.attrelid, a.attnum, a.attname) AS spelling,
                    EXISTS (SELECT 1 FROM pal_SurfaceField sf WHERE sf.surfaceId = surfaceid AND sf.surfaceFieldTypeId IN (4, 5, 14)
                               AND ss_ident(surfaceid, sf.surfaceFieldName) OPERATOR(pg_catalog.=) a.attname::text) AS isnumber
               FROM pg_catalog.pg_attribute a
              WHERE a.attrelid = format('public.%I', tbl)::regclass AND a.attnum > 0 AND NOT a.attisdropped
                AND a.attname::text NOT IN ('itemid', 'surfaceid', 'isactive', 'parentsurfaceitemid')
              ORDER BY a.attnum LOOP
        IF r.isnumber THEN
            sel := sel || format(', sum(ss_number(q.%I))::text AS %I', r.col, ss_as(r.spelling));
        ELSE
            sel := sel || format(', q.%I AS %I', r.col, ss_as(r.spelling));
            groups := groups || format(', q.%I', r.col);
        END IF;
    END LOOP;
    OPEN c FOR EXECUTE format('SELECT %s FROM %I q WHERE q.parentsurfaceitemid = $1 AND q.isactive GROUP BY %s ORDER BY min(q.itemid) LIMIT $2',
                              sel, tbl, groups)
        USING parentsurfaceitemid, CASE WHEN rowlimit > 0 THEN rowlimit END;
    RETURN c;
END $$;

-- A module pick-list over a surface's field: DataText = the field's value, DataValue = the item.
CREATE OR REPLACE FUNCTION sp_GetSurfaceModulePicklist(surfacefieldid integer) RETURNS TABLE ("DataText" text, "DataValue" integer)
LANGUAGE sql STABLE AS $$
    SELECT v.txt, v.item FROM (
        SELECT ss_item_value(si.recId, f.recId) AS txt, si.recId AS item
          FROM pal_SurfaceField f JOIN pal_SurfaceItem si ON si.surfaceId = f.surfaceId
         WHERE f.recId = $1 AND si.isActive AND NOT coalesce(si.isDeleted, false)) v
     WHERE coalesce(v.txt, '') <> ''
     ORDER BY v.txt, v.item $$;
