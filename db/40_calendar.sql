-- Calendar invitees kept as items of a surface (xCalendar, module Surface): each calendar module row
-- names the surface (entityId) and the recIds of its name, surname, e-mail and mobile fields. The
-- callers read the columns by position: 0 item id, 3 name, 4 surname, 5 e-mail, 6 mobile.

CREATE OR REPLACE FUNCTION sp_getsurfacecalendarusers(p_surfaceid integer, p_namefield integer, p_surnamefield integer, p_emailfield integer, p_mobilefield integer)
RETURNS TABLE(recId integer, surface integer, active boolean, name text, surname text, email text, mobile text)
LANGUAGE sql STABLE AS $$
    SELECT si.recId, si.surfaceId, si.isActive,
           (SELECT d.surfaceFieldValueChar FROM pal_SurfaceFieldData d WHERE d.surfaceItemId = si.recId AND d.surfaceFieldID = p_namefield LIMIT 1),
           (SELECT d.surfaceFieldValueChar FROM pal_SurfaceFieldData d WHERE d.surfaceItemId = si.recId AND d.surfaceFieldID = p_surnamefield LIMIT 1),
           (SELECT d.surfaceFieldValueChar FROM pal_SurfaceFieldData d WHERE d.surfaceItemId = si.recId AND d.surfaceFieldID = p_emailfield LIMIT 1),
           (SELECT d.surfaceFieldValueChar FROM pal_SurfaceFieldData d WHERE d.surfaceItemId = si.recId AND d.surfaceFieldID = p_mobilefield LIMIT 1)
    FROM pal_SurfaceItem si
    WHERE si.surfaceId = p_surfaceid AND si.isActive AND NOT coalesce(si.isDeleted, false)
$$;

-- Invitees whose name, surname, e-mail or mobile contains the prefix, by surname.
CREATE OR REPLACE FUNCTION sp_GetSurfaceCalendarUsersBySearch(surfaceid integer, namefield integer, surnamefield integer, emailfield integer, mobilefield integer, prefix text)
RETURNS TABLE(recId integer, surface integer, active boolean, name text, surname text, email text, mobile text)
LANGUAGE sql STABLE AS $$
    SELECT u.* FROM sp_getsurfacecalendarusers(surfaceid, namefield, surnamefield, emailfield, mobilefield) u
    WHERE u.name ILIKE '%' || coalesce(prefix, '') || '%' OR u.surname ILIKE '%' || coalesce(prefix, '') || '%'
       OR u.email ILIKE '%' || coalesce(prefix, '') || '%' OR u.mobile ILIKE '%' || coalesce(prefix, '') || '%'
    ORDER BY u.surname, u.name
$$;

-- The invitees of a comma list of item ids.
CREATE OR REPLACE FUNCTION sp_GetSurfaceCalendarUsersByIDs(surfaceid integer, namefield integer, surnamefield integer, emailfield integer, mobilefield integer, itemids text)
RETURNS TABLE(recId integer, surface integer, active boolean, name text, surname text, email text, mobile text)
LANGUAGE sql STABLE AS $$
    SELECT u.* FROM sp_getsurfacecalendarusers(surfaceid, namefield, surnamefield, emailfield, mobilefield) u
    WHERE u.recId = ANY (string_to_array(replace(itemids, ' ', ''), ',')::integer[])
    ORDER BY u.surname, u.name
$$;
