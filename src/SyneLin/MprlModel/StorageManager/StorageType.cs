namespace SyneLin.MprlModel.StorageManager
{
    /// <summary>Where the tables of the section and material library (MPRL) are kept, or which set of them a storage holds.</summary>
    public enum StorageType
    {
        Local,
        LocalFileCommon,
        XMLPlainText,
        Rhino,
        MySql,
        Sql,
        CSS,
    }
}
