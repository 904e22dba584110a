/*
 * Builds the one-row cost summary table of the cost estimation report from a total cost handed in
 * at construction. PrepareCostResults returns a single item labelled with the localized
 * TotalEstimatedCost text. GetCostTableColumnDefinitions pairs that item's Name and Cost
 * properties with localized headers and converters.
 */
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems;
using System.Collections.Generic;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Providers;
using System.Windows;
using CI.Common.UnitConverters;

namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationTableGenerators
{
	internal class CostEstimationTableGeneratorCostSummary
		: CostEstimationTableGeneratorBase
	{
		/// <summary>
		/// Stored as given; no conversion or rounding is applied before it reaches the row.
		/// </summary>
		private readonly double totalEstimatedCost;

		public CostEstimationTableGeneratorCostSummary( double totalEstimatedCost, IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CostEstimationReportData reportData )
			: base( connectionChecksResourceProvider, reportData )
		{
			this.totalEstimatedCost = totalEstimatedCost;
		}

		private readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
		private readonly CoeffConverter cc = new CoeffConverter();

		protected override string TableName
		{
			// Fixed key that stays the same in every language, unlike TableTitle, which is looked
			// up through the resource provider.
			get { return "CostSummary"; }
		}

		protected override string TableTitle
		{
			get { return connectionChecksResourceProvider.GetString( "CostSummary" ); }
		}

		internal override IEnumerable<object> PrepareCostResults()
		{
			// The list always holds exactly one row, whatever the total, zero included.
			return new List<CostEstimationReportItemBase>
			{
				new CostEstimationReportItemBase
				{
					Name = connectionChecksResourceProvider.GetString( "TotalEstimatedCost" ),
						Cost = totalEstimatedCost
				}
			};
		}

		internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
		{
			// The label column uses scc with no unit value, while the Cost column uses cc with
			// reportData.CuhCost and a fixed width of 100.
			return new List<TableColumnDefinition>
			{
				new TableColumnDefinition( 
                    nameof( CostEstimationReportItemBase.Name ),
                    connectionChecksResourceProvider.GetString( "CostEstimationSummary" ), scc ),
				new TableColumnDefinition( 
                    nameof(CostEstimationReportItemBase.Cost),
                    connectionChecksResourceProvider.GetString( "Cost" ),
                    cc,
                    reportData.CuhCost )
					{ Width = new GridLength( 100 ),HorizontalAlignment = HorizontalAlignment.Center },
			};
		}
	}
}
