namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems
{
    /// <summary>
    /// Cost estimation report item for row representing hole drilling
    /// </summary>
    internal class CostEstimationReportItemHoleDrilling : CostEstimationReportItemBase
    {
        /// <summary>
        /// Hole drilling cost estimation percentage
        /// </summary>
        public double HoleDrillingCostEstimationPercentage { get; set; }
    }
}
