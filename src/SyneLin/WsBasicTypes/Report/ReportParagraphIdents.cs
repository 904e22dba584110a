/*
 * Report paragraph identifier strings, each built at compile time as the "RP_" prefix followed by
 * the constant's own name.
 */
namespace SyneLin.WsBasicTypes.Report
{
    /// <summary>
    /// Идентификаторы абзацев отчета.
    /// </summary>
    public static class ReportParagraphIdents
    {
        /// <summary>
        /// The value comes from nameof, so renaming a constant also changes its identifier;
        /// ProjectData gives "RP_ProjectData".
        /// </summary>
        public const string ProjectData = "RP_" + nameof(ProjectData);
        public const string ProjectMaterials = "RP_" + nameof(ProjectMaterials);
        public const string ProjectSettings = "RP_" + nameof(ProjectSettings);
        public const string TheoreticalBackground = "RP_" + nameof(TheoreticalBackground);
        public const string SoftwareInfo = "RP_" + nameof(SoftwareInfo);
        public const string Paragraph = "RP_" + nameof(Paragraph);
        public const string ProjectItems = "RP_" + nameof(ProjectItems);
        public const string SummaryBriefResults = "RP_" + nameof(SummaryBriefResults);
        public const string ProjectCrossSections = "RP_" + nameof(ProjectCrossSections);
        public const string Explanations = "RP_" + nameof(Explanations);
        /// <summary>
        /// This is the one value ending in an underscore, "RP_ProjectItem_", so text can be
        /// appended to it; "RP_ProjectItems" does not start with it.
        /// </summary>
        public const string ProjectItem = "RP_" + nameof(ProjectItem) + "_";
        public const string CalculationPresumptions = "RP_" + nameof(CalculationPresumptions);
        public const string Connections = "RP_" + nameof(Connections);
    }
}
