namespace framework_library.enums
{
    /// <summary>
    /// What an interaction asks of the data engine. Several members share one meaning (Select,
    /// SELECT, Fetch, GetTypedByCriteria, Dataset and StoredProc all read); the engine treats them
    /// as groups, and a stored procedure or a query text decides over the member.
    /// </summary>
    public enum InteractionType
    {
        Select = 1, SELECT, Fetch, GetTypedByCriteria, Dataset, StoredProc,
        SelectDistinct, TYPED_DISTINCT, FetchAndDistinct,
        Exists, Verify, Insert, Save, Update, Delete,
        Custom, ExecuteNonQuery, ManageDataset
    }
}
