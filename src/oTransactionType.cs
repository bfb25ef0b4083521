/*
 * A recId and transactionType name pair. It has no isActive flag, unlike oTaskType or oUserType,
 * so no transaction type can be marked inactive through this class.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTransactionType
{
    public int recId
    {
        get { return this._recId; }
        set { this._recId = value; }
    }

    public string transactionType
    {
        get { return this._transactionType; }
        set { this._transactionType = value; }
    }

    private int _recId = 0;
    private string _transactionType = string.Empty;
}
