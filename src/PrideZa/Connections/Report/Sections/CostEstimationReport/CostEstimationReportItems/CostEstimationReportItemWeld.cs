namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems
{
    /// <summary>
    /// Cost estimation report item for row representing weld
    /// </summary>
    internal class CostEstimationReportItemWeld : CostEstimationReportItemBoltSteel
    {
        /// <summary>
        /// Throat thickness of weld
        /// </summary>
        public double ThroatThickness { get; set; }

        /// <summary>
        /// Leg size of weld
        /// </summary>
        public double LegSize { get; set; }

        /// <summary>
        /// Plate thickness of weld
        /// </summary>
        public double PlateThickness { get; set; }
    }
}
