namespace SyneLin.Common
{
    /// <summary>Kind of report to create. The kinds are flags: the report names combinations of them.</summary>
    [System.Flags]
    public enum TypeReport
    {
        Detailed = 1,
        BriefCheck = 2,
        NoPictures = 4,
        OnePage = 8,
        CalcNote = 16,
        BillOfMaterial = 32,
        ReportNodeForce = 64,
        ReportBoltForce = 128,
    }
}
