namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems
{
    /// <summary>
    /// Base class for all cost estimation items
    /// </summary>
    internal class CostEstimationReportItemBase
    {
        /// <summary>
        /// Name of item
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Cost of item
        /// </summary>
        public double Cost { get; set; }
    }
}
