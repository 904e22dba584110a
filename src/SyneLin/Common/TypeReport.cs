namespace SyneLin.Common
{
    /// <summary>Kind of report to create.</summary>
    public enum TypeReport
    {
        Detailed,
        BriefCheck,
        NoPictures,
        OnePage,
        CalcNote,
        BillOfMaterial,
        ReportNodeForce,
        ReportBoltForce,
    }
}
