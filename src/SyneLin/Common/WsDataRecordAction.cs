namespace SyneLin.Common
{
    /// <summary>What a data record asks the working set to do with its value.</summary>
    public enum WsDataRecordAction
    {
        Insert,
        Update,
        Save,
        rdeUpdateOrInsert,
        dcaDelete,
        RemoveGlobal,
        RemoveByCorrect,
        RemoveBySubCorrect,
    }
}
