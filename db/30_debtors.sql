-- The stored procedures of the medical debtors (xData.AccountsAndDebtors: invoice numbers, sequences, age and
-- assistant reports) and of the patients' subjective scores (xData.SalesAndPurchases), as functions of the same
-- names. Parameters are named as the callers' paramDisplayName, in lower case. Balances follow
-- xData.GetAccountBalance: the sum of pal_Account.amount without the PA and CA lines. Safe to run again.

-- The invoice number of the lines already billed for this item on this service date, place of
-- service and primary ICD-10 code; for a new combination the next number after the highest in
-- pal_Account (as xData.GetNextInvNo).
CREATE OR REPLACE FUNCTION sp_GetInvoiceNo(servicedate timestamp, surfaceitemid integer, placeofservice integer, icd10 text)
RETURNS TABLE(InvoiceNo integer)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(
           (SELECT max(a.invoiceNo) FROM pal_Account a
             WHERE a.surfaceItemId = $2 AND a.dateOfService::date = $1::date AND a.placeOfService = $3
               AND upper(coalesce(a.icd1, '')) = upper(coalesce($4, '')) AND a.invoiceNo > 0),
           (SELECT coalesce(max(a.invoiceNo), 0) + 1 FROM pal_Account a))
$$;

-- The next line sequence of the item on the service date.
CREATE OR REPLACE FUNCTION sp_GetNextSequence(servicedate timestamp, surfaceitemid integer)
RETURNS TABLE(Sequence integer)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(max(a.sequence), 0) + 1 FROM pal_Account a
     WHERE a.surfaceItemId = $2 AND a.dateOfService::date = $1::date
$$;

-- Aged debtors as at the service date: one row per account (surfaceItemId) with its lines up to
-- that date, the holder's details from its newest line, and the balance split by the age of what
-- is still owed: credits (negative lines) settle the oldest charges first, the charges left open
-- fall into Current (0-29 days), Days30, Days60, Days90 or Days120 (120 and more); credit not used
-- up stays in Current as a negative amount. BalanceFilter 0 gives every account, 1 those whose
-- balance is not zero, 2 those that owe (balance above zero).
CREATE OR REPLACE FUNCTION sp_DebtorsAgeReport(servicedate timestamp, balancefilter integer DEFAULT 0)
RETURNS TABLE(surfaceItemId integer, patientNumber integer, title text, initials text, name text, surname text,
              patientName text, patientSurname text, medAidName text, medAidNumber text, email text,
              "Current" numeric, Days30 numeric, Days60 numeric, Days90 numeric, Days120 numeric, Balance numeric)
LANGUAGE sql STABLE AS $$
    WITH lines AS (
        SELECT a.recId, a.surfaceItemId, a.sequence, a.dateOfService, coalesce(a.amount, 0) AS amount,
               $1::date - a.dateOfService::date AS age
          FROM pal_Account a
         WHERE a.procedureType <> 'PA' AND a.procedureType <> 'CA'
           AND a.surfaceItemId IS NOT NULL AND a.dateOfService::date <= $1::date),
    credits AS (
        SELECT l.surfaceItemId, coalesce(-sum(l.amount) FILTER (WHERE l.amount < 0), 0) AS credit, sum(l.amount) AS balance
          FROM lines l GROUP BY l.surfaceItemId),
    charges AS (
        SELECT l.surfaceItemId, l.age, l.amount,
               sum(l.amount) OVER (PARTITION BY l.surfaceItemId ORDER BY l.dateOfService, l.sequence, l.recId) AS upTo
          FROM lines l WHERE l.amount > 0),
    buckets AS (
        SELECT c.surfaceItemId,
               sum(o.owed) FILTER (WHERE o.age < 30) AS d0, sum(o.owed) FILTER (WHERE o.age BETWEEN 30 AND 59) AS d30,
               sum(o.owed) FILTER (WHERE o.age BETWEEN 60 AND 89) AS d60, sum(o.owed) FILTER (WHERE o.age BETWEEN 90 AND 119) AS d90,
               sum(o.owed) FILTER (WHERE o.age >= 120) AS d120, coalesce(sum(o.owed), 0) AS owed
          FROM credits c
          LEFT JOIN LATERAL (SELECT ch.age, greatest(0, least(ch.amount, ch.upTo - c.credit)) AS owed
                               FROM charges ch WHERE ch.surfaceItemId = c.surfaceItemId) o ON true
         GROUP BY c.surfaceItemId)
    SELECT h.surfaceItemId, h.patientNumber, h.title, h.initials, h.name, h.surname, h.patientName, h.patientSurname,
           h.medAidName, h.medAidNumber, h.email,
           coalesce(b.d0, 0) + (c.balance - b.owed), coalesce(b.d30, 0), coalesce(b.d60, 0), coalesce(b.d90, 0),
           coalesce(b.d120, 0), c.balance
      FROM credits c
      JOIN buckets b ON b.surfaceItemId = c.surfaceItemId
      JOIN LATERAL (SELECT a.* FROM pal_Account a WHERE a.surfaceItemId = c.surfaceItemId ORDER BY a.recId DESC LIMIT 1) h ON true
     WHERE coalesce($2, 0) = 0 OR ($2 = 1 AND c.balance <> 0) OR ($2 = 2 AND c.balance > 0)
     ORDER BY h.surname, h.name, h.surfaceItemId
$$;

-- The totals of sp_DebtorsAgeReport over its accounts: the number of accounts and each bucket.
CREATE OR REPLACE FUNCTION sp_DebtorsAgeReportResult(servicedate timestamp, balancefilter integer DEFAULT 0)
RETURNS TABLE(Accounts integer, "Current" numeric, Days30 numeric, Days60 numeric, Days90 numeric, Days120 numeric, Balance numeric)
LANGUAGE sql STABLE AS $$
    SELECT count(*)::integer, coalesce(sum(r."Current"), 0), coalesce(sum(r.Days30), 0), coalesce(sum(r.Days60), 0),
           coalesce(sum(r.Days90), 0), coalesce(sum(r.Days120), 0), coalesce(sum(r.Balance), 0)
      FROM sp_DebtorsAgeReport($1, $2) r
$$;

-- The lines with an amount allocated to an assistant, up to the service date (today without one),
-- by assistant reference and date.
CREATE OR REPLACE FUNCTION sp_DebtorsAssistedReportResult(servicedate timestamp DEFAULT NULL)
RETURNS TABLE(allocatedAssistReference text, surfaceItemId integer, invoiceNo integer, dateOfService timestamp,
              patientName text, patientSurname text, procedureCode text, procedureDescription text,
              amount numeric, allocatedAssist numeric)
LANGUAGE sql STABLE AS $$
    SELECT a.allocatedAssistReference, a.surfaceItemId, a.invoiceNo, a.dateOfService, a.patientName, a.patientSurname,
           a.procedureCode, a.procedureDescription, a.amount, a.allocatedAssist
      FROM pal_Account a
     WHERE coalesce(a.allocatedAssist, 0) <> 0 AND a.dateOfService::date <= coalesce($1, now())::date
     ORDER BY a.allocatedAssistReference, a.dateOfService, a.sequence, a.recId
$$;

-- A patient's complaint scores per sign-in (pal_vMedicalPatientSubjectiveDetails), oldest first;
-- the note column is left empty.
CREATE OR REPLACE FUNCTION sp_GetSubjectivesBySurfaceItemId(surfaceitemid integer)
RETURNS TABLE(surfaceItemId integer, complaintID integer, score integer, signInDate timestamp, id text,
              complaint text, date text, ScoreDisplay text, note text)
LANGUAGE sql STABLE AS $$
    SELECT v.surfaceItemId, v.complaintID, v.score, v.signInDate, v.id, v.complaint, v.date, v.ScoreDisplay, ''::text
      FROM pal_vMedicalPatientSubjectiveDetails v
     WHERE v.surfaceItemId = $1
     ORDER BY v.signInDate, v.complaintID, v.id::integer
$$;

-- The same with the sign-in's note.
CREATE OR REPLACE FUNCTION sp_GetSubjectivesAndNotesBySurfaceItemId(surfaceitemid integer)
RETURNS TABLE(surfaceItemId integer, complaintID integer, score integer, signInDate timestamp, id text,
              complaint text, date text, ScoreDisplay text, note text)
LANGUAGE sql STABLE AS $$
    SELECT v.surfaceItemId, v.complaintID, v.score, v.signInDate, v.id, v.complaint, v.date, v.ScoreDisplay, coalesce(v.note, '')
      FROM pal_vMedicalPatientSubjectiveDetails v
     WHERE v.surfaceItemId = $1
     ORDER BY v.signInDate, v.complaintID, v.id::integer
$$;
