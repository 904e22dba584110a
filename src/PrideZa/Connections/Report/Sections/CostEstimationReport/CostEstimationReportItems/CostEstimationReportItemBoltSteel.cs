namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems
{
    /// <summary>
    /// Cost estimation report item for row representing bolt steel
    /// </summary>
    internal class CostEstimationReportItemBoltSteel : CostEstimationReportItemBase
    {
        /// <summary>
        /// Total weight of bolt steel
        /// </summary>
        public double TotalWeight { get; set; }

        /// <summary>
        /// Unit cost of bolt steel
        /// </summary>
        public double UnitCost { get; set; }
    }
}
