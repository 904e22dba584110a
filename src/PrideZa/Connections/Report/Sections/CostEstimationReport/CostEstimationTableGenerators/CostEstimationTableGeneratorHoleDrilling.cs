/*
 * Builds the hole drilling table of the cost estimation report, relating a hole drilling cost to
 * the summed cost of the bolt items. PrepareCostResults yields at most one row. Its Name holds the
 * formatted bolt total, its percentage is the drilling cost as a fraction of that total, and its
 * Cost is the drilling cost. GetCostTableColumnDefinitions supplies the matching columns.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using CI.Common.UnitConverters;

namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationTableGenerators
{
	internal class CostEstimationTableGeneratorHoleDrilling
		: CostEstimationTableGeneratorBase
	{
		/// <summary>
		/// Only the Cost of each item is read here; names and weights play no part.
		/// </summary>
		private readonly IList<CostEstimationItemBolt> boltCost;
		private readonly double holeDrillingCost;

		public CostEstimationTableGeneratorHoleDrilling( IList<CostEstimationItemBolt> boltCost, double holeDrillingCost, IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CostEstimationReportData reportData )
			: base( connectionChecksResourceProvider, reportData )
		{
			this.boltCost = boltCost;
			this.holeDrillingCost = holeDrillingCost;
		}

		private readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
		private readonly CoeffConverter cc = new CoeffConverter();
		/// <summary>
		/// Used only for the percentage column.
		/// </summary>
		private readonly CheckValueConverter cvc = new CheckValueConverter();

		protected override string TableName
		{
			get { return "HoleDrilling"; }
		}

		protected override string TableTitle
		{
			get { return connectionChecksResourceProvider.GetString( "HoleDrilling" ); }
		}

		internal override IEnumerable<object> PrepareCostResults()
		{
			// With no bolt items an empty list is returned, so the table gets no row and the
			// division below is never reached.
			if ( boltCost.Count == 0 )
				return new List<CostEstimationReportItemHoleDrilling>();

			var totalBoltCost = boltCost.Sum( c => c.Cost );
			// The sum is kept as a number for the ratio and, separately, turned into text through
			// cc with the report culture so it can sit in the Name column.
			var boltCostString = (string)cc.Convert( totalBoltCost, typeof( string ), null, reportData.CultureInfo );

			// The percentage is stored as a fraction, not multiplied by 100: a drilling cost of 30
			// over a bolt total of 600 gives 0.05.
			return new List<CostEstimationReportItemHoleDrilling>
			{
				new CostEstimationReportItemHoleDrilling
				{
					Name = boltCostString,
					HoleDrillingCostEstimationPercentage = holeDrillingCost / totalBoltCost,
					Cost = holeDrillingCost,
				}
			};
		}

		internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
		{
			// The Name column, which shows the bolt total as text, takes scc together with
			// reportData.CuhCost and is left-aligned. The percentage column uses cvc and has no
			// unit or fixed width.
			return new List<TableColumnDefinition>
			{
				new TableColumnDefinition( nameof( CostEstimationReportItemHoleDrilling.Name ), connectionChecksResourceProvider.GetString( "BoltAssemblyCost" ), scc, reportData.CuhCost)
				{
					HorizontalAlignment = HorizontalAlignment.Left
				},
				new TableColumnDefinition( nameof(CostEstimationReportItemHoleDrilling.HoleDrillingCostEstimationPercentage), connectionChecksResourceProvider.GetString( "PercentageOfBoltAssemblyCost" ), cvc)
				{
					HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition( nameof( CostEstimationReportItemHoleDrilling.Cost ), connectionChecksResourceProvider.GetString( "Cost" ), cc, reportData.CuhCost )
					{ Width = new GridLength( 100 ),HorizontalAlignment = HorizontalAlignment.Center },
			};
		}
	}
}
