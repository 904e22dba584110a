/*
 * Builds the bolt table of the cost estimation report. PrepareCostResults folds the incoming bolt
 * cost items into one row per bolt name. GetCostTableColumnDefinitions maps each row property to a
 * localized header, a converter and, for numeric columns, a unit value from reportData. Row
 * properties and column keys are joined through nameof, so renaming a property keeps both sides in
 * step.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationReportItems;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;

namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationTableGenerators
{
	internal class CostEstimationTableGeneratorBolts
		: CostEstimationTableGeneratorBase
	{
		/// <summary>
		/// Raw bolt items, possibly several per name; they are read only when the rows are
		/// prepared.
		/// </summary>
		private readonly IList<CostEstimationItemBolt> boltCosts;

		public CostEstimationTableGeneratorBolts( IList<CostEstimationItemBolt> boltCosts, IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CostEstimationReportData reportData )
			: base( connectionChecksResourceProvider, reportData )
		{
			this.boltCosts = boltCosts;
		}

		private readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
		private readonly CoeffConverter cc = new CoeffConverter();

		protected override string TableName
		{
			// Fixed key that stays the same in every language, unlike TableTitle, which is looked
			// up through the resource provider.
			get { return "Bolts"; }
		}

		protected override string TableTitle
		{
			get { return connectionChecksResourceProvider.GetString( "Bolts" ); }
		}

		internal override IEnumerable<object> PrepareCostResults()
		{
			// Items sharing a name become one row, in the order each name first appears. Weight is
			// summed and then multiplied by MassConversionFactor, while unit cost is divided by
			// it, so their product still matches the unscaled cost. For example, weights 2 and 3
			// with factor 2 and unit cost 10 give 10 and 5, whose product is 50. Only the first
			// item's UnitCost is used, and Cost is summed without conversion.
			var groupedCosts = boltCosts.GroupBy( c => c.Name );
			var resultList = new List<CostEstimationReportItemBoltSteel>();
			foreach ( var boltCostGroup in groupedCosts )
			{
				resultList.Add( new CostEstimationReportItemBoltSteel
				{
					Name = boltCostGroup.Key,
					TotalWeight = boltCostGroup.Sum( c => c.TotalWeight ) * reportData.MassConversionFactor,
					UnitCost = boltCostGroup.First().UnitCost / reportData.MassConversionFactor,
					Cost = boltCostGroup.Sum( c => c.Cost )
				} );
			}

			return resultList;
		}

		internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
		{
			// Name uses scc and has no unit argument. The three numeric columns use cc with mass,
			// cost-per-weight and cost units, and each has a fixed width of 100.
			return new List<TableColumnDefinition>
			{ 
				new TableColumnDefinition(nameof( CostEstimationReportItemBoltSteel.Name ), connectionChecksResourceProvider.GetString( "BoltAssembly" ), scc),
				new TableColumnDefinition(nameof( CostEstimationReportItemBoltSteel.TotalWeight ), connectionChecksResourceProvider.GetString( "TotalWeight" ), cc, reportData.CuhMass)
				{
					Width = new GridLength( 100 ),HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition(nameof( CostEstimationReportItemBoltSteel.UnitCost ), connectionChecksResourceProvider.GetString( "UnitCost" ), cc, reportData.CuhCostWeight)
				{
					Width = new GridLength( 100 ),HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition(nameof( CostEstimationReportItemBoltSteel.Cost ), connectionChecksResourceProvider.GetString( "Cost" ), cc, reportData.CuhCost)
				{
					Width = new GridLength( 100 ),HorizontalAlignment = HorizontalAlignment.Center
				},
			};
		}
	}
}
