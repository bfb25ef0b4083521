/*
 * Carries one fiscal period's reconciliation totals as get/set properties over private fields.
 * FiscalPeriod starts at 0 and every amount at 0.0M, and nothing is computed.
 */
using System;

[Serializable()]
public class oAccountRecon
{
    int _FiscalPeriod = 0;
    public int FiscalPeriod
    {
        get { return _FiscalPeriod; }
        set { _FiscalPeriod = value; }
    }

    decimal _OpeningBalance = 0.0M;
    public decimal OpeningBalance
    {
        get { return _OpeningBalance; }
        set { _OpeningBalance = value; }
    }

    decimal _Invoices = 0.0M;
    public decimal Invoices
    {
        get { return _Invoices; }
        set { _Invoices = value; }
    }

    decimal _Receipts = 0.0M;
    public decimal Receipts
    {
        get { return _Receipts; }
        set { _Receipts = value; }
    }

    decimal _CreditNotes = 0.0M;
    public decimal CreditNotes
    {
        get { return _CreditNotes; }
        set { _CreditNotes = value; }
    }

    decimal _DebitNotes = 0.0M;
    public decimal DebitNotes
    {
        get { return _DebitNotes; }
        set { _DebitNotes = value; }
    }

    /// <summary>
    /// ClosingBalance is set independently: nothing derives it from OpeningBalance and the four
    /// movement totals. A new instance reports 0.0M even after the others are filled.
    /// </summary>
    decimal _ClosingBalance = 0.0M;
    public decimal ClosingBalance
    {
        get { return _ClosingBalance; }
        set { _ClosingBalance = value; }
    }
}
