/*
 * Builds the steel table of the cost estimation report. PrepareCostResults folds the incoming
 * steel cost items into one row per name, reusing the row type shared with the bolt table.
 * GetCostTableColumnDefinitions maps each row property to a localized header, a converter and, for
 * numeric columns, a unit value from reportData. Row properties and column keys are joined through
 * nameof, so renaming a property keeps both sides in step.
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
	internal class CostEstimationTableGeneratorSteel
		: CostEstimationTableGeneratorBase
	{
		/// <summary>
		/// Raw steel items, possibly several per name; they are read only when the rows are
		/// prepared.
		/// </summary>
		private readonly IList<CostEstimationItemSteel> steelCosts;

		public CostEstimationTableGeneratorSteel( IList<CostEstimationItemSteel> steelCosts, IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CostEstimationReportData reportData )
			: base( connectionChecksResourceProvider, reportData )
		{
			this.steelCosts = steelCosts;
		}

		private readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
		private readonly CoeffConverter cc = new CoeffConverter();

		protected override string TableName
		{
			// Fixed key that stays the same in every language, unlike TableTitle, which is looked
			// up through the resource provider.
			get { return "Steel"; }
		}

		protected override string TableTitle
		{
			get { return connectionChecksResourceProvider.GetString( "Steel" ); }
		}

		internal override IEnumerable<object> PrepareCostResults()
		{
			// Items sharing a name become one row, in the order each name first appears. Weight is
			// summed and then multiplied by MassConversionFactor, while unit cost is divided by
			// it, so their product still matches the unscaled cost. For example, weights 4 and 6
			// with factor 0.5 and unit cost 3 give 5 and 6, whose product is 30. Only the first
			// item's UnitCost is used, and Cost is summed without conversion.
			var groupedCosts = steelCosts.GroupBy( c => c.Name );
			var resultList = new List<CostEstimationReportItemBoltSteel>();
			foreach ( var steelCostGroup in groupedCosts )
			{
				resultList.Add( new CostEstimationReportItemBoltSteel
				{
					Name = steelCostGroup.Key,
					TotalWeight = steelCostGroup.Sum( c => c.TotalWeight ) * reportData.MassConversionFactor,
					UnitCost = steelCostGroup.First().UnitCost / reportData.MassConversionFactor,
					Cost = steelCostGroup.Sum( c => c.Cost )
				} );
			}

			return resultList;
		}

		internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
		{
			// The Name column is headed with the SteelGrade text and uses scc without a unit. The
			// three numeric columns use cc with mass, cost-per-weight and cost units, and each has
			// a fixed width of 100.
			return new List<TableColumnDefinition>
			{
				new TableColumnDefinition( nameof( CostEstimationReportItemBoltSteel.Name ), connectionChecksResourceProvider.GetString( "SteelGrade" ), scc),
				new TableColumnDefinition( nameof( CostEstimationReportItemBoltSteel.TotalWeight ), connectionChecksResourceProvider.GetString( "TotalWeight" ), cc, reportData.CuhMass)
				{
					Width = new GridLength( 100 ), HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition( nameof( CostEstimationReportItemBoltSteel.UnitCost ), connectionChecksResourceProvider.GetString( "UnitCost" ), cc, reportData.CuhCostWeight)
				{
					Width = new GridLength( 100 ), HorizontalAlignment = HorizontalAlignment.Center
				},
				new TableColumnDefinition( nameof( CostEstimationReportItemBoltSteel.Cost ), connectionChecksResourceProvider.GetString( "Cost" ), cc, reportData.CuhCost)
				{
					Width = new GridLength( 100 ), HorizontalAlignment = HorizontalAlignment.Center
				},
			};
		}
	}
}
