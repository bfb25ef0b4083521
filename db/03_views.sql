-- The tenant views the library reads (class ovX -> view pal_vX), over the tables of 01_users.sql
-- and 02_tables.sql. PostgreSQL dialect, names unquoted; columns are the view classes' public
-- properties, plus recId where callers pass it as the identityField. Safe to run again.

-- pal_vSalesView (ovSalesView): one row per visible, non-draft pal_Sales line. Invoiced is the
-- amount of a charge line (anything but a quote, payment or credit note), Received the size of a
-- payment or credit note, Quoted the amount of a quote, Due what is left of a charge after
-- allocations. RunningBalance is the stored runningBal (UpdateRunningTotals), which the statement
-- code recomputes from Invoiced and Received before it prints it. Number is the document
-- number with the active setup's prefix and zero-padding (payments by receiptNo, the others by
-- invoiceNo); Display is the line's description, else the kind of document and its number.
CREATE OR REPLACE VIEW pal_vSalesView AS
SELECT s.recId,
       s.surfaceItemId,
       s.invoiceNo,
       s.receiptNo,
       s.dateOfService,
       CASE WHEN s.itemType IN ('PM', 'CN') THEN abs(coalesce(s.amount, 0)) ELSE 0 END AS Received,
       CASE WHEN s.itemType IN ('QT', 'PM', 'CN') THEN 0 ELSE coalesce(s.amount, 0) END AS Invoiced,
       CASE WHEN s.itemType = 'QT' THEN coalesce(s.amount, 0) ELSE 0 END AS Quoted,
       coalesce(s.allocated, 0) AS allocated,
       CASE WHEN s.itemType IN ('QT', 'PM', 'CN') THEN 0
            ELSE coalesce(s.amount, 0) - coalesce(s.allocated, 0) END AS Due,
       coalesce(s.runningBal, 0) AS RunningBalance,
       s.name,
       s.surname,
       s.itemType,
       s.reference,
       n.Number,
       coalesce(nullif(s.itemDescription, ''),
                CASE s.itemType WHEN 'QT' THEN 'Quote' WHEN 'PM' THEN 'Payment' WHEN 'CN' THEN 'Credit Note'
                                ELSE 'Invoice' END || ' ' || n.Number) AS Display
  FROM pal_Sales s
  LEFT JOIN LATERAL (
       SELECT CASE s.itemType WHEN 'QT' THEN st.saleQTEPrefix WHEN 'PM' THEN st.saleRCTPrefix
                              WHEN 'CN' THEN st.saleCRNPrefix ELSE st.saleINVPrefix END AS prefix,
              CASE s.itemType WHEN 'QT' THEN st.saleQTENumLength WHEN 'PM' THEN st.saleRCTNumLength
                              WHEN 'CN' THEN st.saleCRNNumLength ELSE st.saleINVNumLength END AS numLength
         FROM pal_Setup st
        WHERE st.isActive
        ORDER BY st.recId
        LIMIT 1) p ON true
  CROSS JOIN LATERAL (
       SELECT coalesce(p.prefix, '') ||
              coalesce(lpad(d.no::text, greatest(coalesce(p.numLength, 0), length(d.no::text)), '0'), '') AS Number
         FROM (SELECT CASE WHEN s.itemType = 'PM' THEN s.receiptNo ELSE s.invoiceNo END AS no) d) n
 WHERE s.isVisible IS NOT FALSE
   AND s.isDraft IS NOT TRUE;

-- pal_vPurchasesView (ovPurchasesView): the same over pal_Purchases, with the purchase prefixes.
CREATE OR REPLACE VIEW pal_vPurchasesView AS
SELECT s.recId,
       s.surfaceItemId,
       s.invoiceNo,
       s.receiptNo,
       s.dateOfService,
       CASE WHEN s.itemType IN ('PM', 'CN') THEN abs(coalesce(s.amount, 0)) ELSE 0 END AS Received,
       CASE WHEN s.itemType IN ('QT', 'PM', 'CN') THEN 0 ELSE coalesce(s.amount, 0) END AS Invoiced,
       CASE WHEN s.itemType = 'QT' THEN coalesce(s.amount, 0) ELSE 0 END AS Quoted,
       coalesce(s.allocated, 0) AS allocated,
       CASE WHEN s.itemType IN ('QT', 'PM', 'CN') THEN 0
            ELSE coalesce(s.amount, 0) - coalesce(s.allocated, 0) END AS Due,
       coalesce(s.runningBal, 0) AS RunningBalance,
       s.name,
       s.surname,
       s.itemType,
       s.reference,
       n.Number,
       coalesce(nullif(s.itemDescription, ''),
                CASE s.itemType WHEN 'QT' THEN 'Purchase Order' WHEN 'PM' THEN 'Payment' WHEN 'CN' THEN 'Credit Note'
                                ELSE 'Invoice' END || ' ' || n.Number) AS Display
  FROM pal_Purchases s
  LEFT JOIN LATERAL (
       SELECT CASE s.itemType WHEN 'QT' THEN st.purchaseQTEPrefix WHEN 'PM' THEN st.purchaseRCTPrefix
                              WHEN 'CN' THEN st.purchaseCRNPrefix ELSE st.purchaseINVPrefix END AS prefix,
              CASE s.itemType WHEN 'QT' THEN st.purchaseQTENumLength WHEN 'PM' THEN st.purchaseRCTNumLength
                              WHEN 'CN' THEN st.purchaseCRNNumLength ELSE st.purchaseINVNumLength END AS numLength
         FROM pal_Setup st
        WHERE st.isActive
        ORDER BY st.recId
        LIMIT 1) p ON true
  CROSS JOIN LATERAL (
       SELECT coalesce(p.prefix, '') ||
              coalesce(lpad(d.no::text, greatest(coalesce(p.numLength, 0), length(d.no::text)), '0'), '') AS Number
         FROM (SELECT CASE WHEN s.itemType = 'PM' THEN s.receiptNo ELSE s.invoiceNo END AS no) d) n
 WHERE s.isVisible IS NOT FALSE
   AND s.isDraft IS NOT TRUE;

-- pal_vNoteDetail (ovNoteDetail): notes with the names of the users who added and last edited them.
CREATE OR REPLACE VIEW pal_vNoteDetail AS
SELECT n.recId,
       n.moduleId,
       n.typeId,
       n.entityId,
       n.userIdSaved,
       n.userIdUpdated,
       n.caption,
       n.dateSaved,
       n.dateUpdated,
       n.isActive,
       n.title,
       n.customValue,
       n.fieldName,
       ua.userDisplay AS addUser,
       ue.userDisplay AS editUser
  FROM pal_Note n
  LEFT JOIN pal_vUserShared ua ON ua.recId = n.userIdSaved
  LEFT JOIN pal_vUserShared ue ON ue.recId = n.userIdUpdated;

-- pal_vMedicalPatientSubjectiveDetails (ovMedicalPatientSubjectiveDetails): one row per complaint
-- score given at a patient's sign-in; id is the score's recId, date the sign-in day (yyyy-MM-dd).
CREATE OR REPLACE VIEW pal_vMedicalPatientSubjectiveDetails AS
SELECT v.surfaceItemId,
       sl.complaintId AS complaintID,
       sl.score,
       v.signInDate,
       sl.recId::text AS id,
       c.complaint,
       to_char(v.signInDate, 'YYYY-MM-DD') AS date,
       sl.score::text AS ScoreDisplay,
       v.note
  FROM pal_MedicalPatientSubjectivesLog sl
  JOIN pal_MedicalPatientVisitLog v ON v.recId = sl.visitLogId
  LEFT JOIN pal_MedicalPatientComplaints c ON c.recId = sl.complaintId;

-- pal_vSMSCreditHistory (ovSMSCreditHistory): the SMS credit log with its transaction type's name
-- and the user's display name.
CREATE OR REPLACE VIEW pal_vSMSCreditHistory AS
SELECT l.recId,
       l.qty,
       l.transactionDate,
       l.customerCode,
       l.reference,
       t.transactionType,
       u.userDisplay
  FROM pal_SMSCreditLog l
  LEFT JOIN pal_SMSCreditTransactionType t ON t.recId = l.transactionType
  LEFT JOIN pal_vUserShared u ON u.recId = l.userId;
