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
    /// <summary>
    /// Cost estimation generator of table for welds
    /// </summary>
    internal class CostEstimationTableGeneratorWelds : CostEstimationTableGeneratorBase
    {
        /// <summary>
        /// Each list feeds one kind of row; fillet and PJP rows are grouped by throat thickness,
        /// butt rows by plate thickness.
        /// </summary>
        private readonly IList<CostEstimationItemWeld> filletWeldCosts;
        private readonly IList<CostEstimationItemWeld> pjpWeldCosts;
        private readonly IList<CostEstimationItemWeld> buttWeldCosts;
        private readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private readonly CoeffConverter cc = new CoeffConverter();
        private readonly ThicknessUnitConverter thc = new ThicknessUnitConverter();

        /// <summary>
        /// The lists are held by reference, not copied. Their counts are read again in
        /// GetCostTableColumnDefinitions, so changing the lists after construction changes which
        /// columns appear. A null list throws when the rows or columns are built.
        /// </summary>
        public CostEstimationTableGeneratorWelds(IList<CostEstimationItemWeld> filletWeldCosts,
            IList<CostEstimationItemWeld> buttWeldCosts, IList<CostEstimationItemWeld> pjpWeldCosts, 
            IConnectionChecksResourceProvider connectionChecksResourceProvider,
            CostEstimationReportData reportData)
            : base(connectionChecksResourceProvider, reportData)
        {
            this.filletWeldCosts = filletWeldCosts;
            this.buttWeldCosts = buttWeldCosts;
            this.pjpWeldCosts = pjpWeldCosts;
        }

        /// <inheritdoc cref="CostEstimationTableGeneratorBase.TableName" />
        protected override string TableName => "Welds";

        /// <inheritdoc cref="CostEstimationTableGeneratorBase.TableTitle" />
        protected override string TableTitle => connectionChecksResourceProvider.GetString("Welds");

        /// <inheritdoc cref="CostEstimationTableGeneratorBase.PrepareCostResults" />
        internal override IEnumerable<object> PrepareCostResults()
        {
            // Row order is fixed as fillet rows, then PJP rows, then butt rows. Within each kind,
            // groups follow the order in which their first key appears in the input.
            var result = new List<CostEstimationReportItemWeld>();
            result.AddRange(GroupFilletWeldResultsByThroatThickness(filletWeldCosts));
            result.AddRange(GroupPJPWeldResultsByThroatThickness(pjpWeldCosts));
            result.AddRange(GroupButtWeldResultsByPlateThickness(buttWeldCosts));
            return result;
        }

        /// <summary>
        /// Groups cost estimation item weld objects by the throat thickness that is column that is shown in the 
        /// cost estimation table
        /// </summary>
        /// <param name="costEstimationItems">List of cost estimation item objects to be grouped</param>
        /// <returns>List of grouped cost estimation item report objects</returns>
        private IList<CostEstimationReportItemWeld> GroupFilletWeldResultsByThroatThickness(IList<CostEstimationItemWeld> costEstimationItems)
        {
            // Grouping uses exact double equality, so 5.0 and 4.9999999 form separate rows. An
            // empty input list yields no rows and no exception.
            IEnumerable<IGrouping<double, CostEstimationItemWeld>> groupedItems = costEstimationItems.GroupBy(c => c.ThroatThickness); // group items by the throat thickness
            IList<CostEstimationReportItemWeld> result = new List<CostEstimationReportItemWeld>();
            foreach (var item in groupedItems)
            {
                result.Add(new CostEstimationReportItemWeld()
                {
                    Name = connectionChecksResourceProvider.GetString("FilletWeld"),
                    ThroatThickness = item.Key,
                    LegSize = item.First(c => c.ThroatThickness == item.Key).LegSize,
                    PlateThickness = double.NaN,
                    TotalWeight = item.Where(c => c.ThroatThickness == item.Key).Sum(c => c.TotalWeight) * reportData.MassConversionFactor,
                    UnitCost = item.First(c => c.ThroatThickness == item.Key).UnitCost / reportData.MassConversionFactor,
                    Cost = item.Sum(c => c.Cost)
                });
            }
            return result;
        }

        /// <summary>
        /// Groups cost estimation item weld objects by the throat thickness that is column that is shown in the
        /// cost estimation table
        /// </summary>
        /// <param name="costEstimationItems">List of cost estimation item objects to be grouped</param>
        /// <returns>List of grouped cost estimation item report objects</returns>
        private IList<CostEstimationReportItemWeld> GroupPJPWeldResultsByThroatThickness(IList<CostEstimationItemWeld> costEstimationItems)
        {
            IEnumerable<IGrouping<double, CostEstimationItemWeld>> groupedItems = costEstimationItems.GroupBy(c => c.ThroatThickness); // group items by the throat thickness
            IList<CostEstimationReportItemWeld> result = new List<CostEstimationReportItemWeld>();
            foreach (var item in groupedItems)
            {
                result.Add(new CostEstimationReportItemWeld()
                {
                    Name = connectionChecksResourceProvider.GetString("PJPButtWeld"),
                    ThroatThickness = double.NaN,
                    LegSize = double.NaN,
                    PlateThickness = item.First(c => c.ThroatThickness == item.Key).LegSize,
                    TotalWeight = item.Where(c => c.ThroatThickness == item.Key).Sum(c => c.TotalWeight) * reportData.MassConversionFactor,
                    UnitCost = item.First(c => c.ThroatThickness == item.Key).UnitCost / reportData.MassConversionFactor,
                    Cost = item.Sum(c => c.Cost)
                });
            }
            return result;
        }

        /// <summary>
        /// Groups cost estimation item weld objects by the throat thickness that is column that is shown in the
        /// cost estimation table
        /// </summary>
        /// <param name="costEstimationItems">List of cost estimation item objects to be grouped</param>
        /// <returns>List of grouped cost estimation item report objects</returns>
        private IList<CostEstimationReportItemWeld> GroupButtWeldResultsByPlateThickness(IList<CostEstimationItemWeld> costEstimationItems)
        {
            IEnumerable<IGrouping<double, CostEstimationItemWeld>> groupedItems = costEstimationItems.GroupBy(c => c.PlateThickness); // group items by the plate thickness
            IList<CostEstimationReportItemWeld> result = new List<CostEstimationReportItemWeld>();
            foreach (var item in groupedItems)
            {
                result.Add(new CostEstimationReportItemWeld()
                {
                    Name = connectionChecksResourceProvider.GetString("ButtWeld"),
                    ThroatThickness = double.NaN,
                    LegSize = double.NaN,
                    PlateThickness = item.Key,
                    TotalWeight = item.Where(c => c.PlateThickness == item.Key).Sum(c => c.TotalWeight) * reportData.MassConversionFactor,
                    UnitCost = item.First(c => c.PlateThickness == item.Key).UnitCost / reportData.MassConversionFactor,
                    Cost = item.Sum(c => c.Cost)
                });
            }
            return result;
        }

        /// <inheritdoc cref="CostEstimationTableGeneratorBase.GetCostTableColumnDefinitions" />
        internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
        {
            // Column presence depends only on whether the input lists are empty, so the header set
            // matches the row kinds that PrepareCostResults can emit.
            bool filletWeldPresent = filletWeldCosts.Count != 0;
            bool pjpWeldPresent = pjpWeldCosts.Count != 0;
            bool buttWeldPresent = buttWeldCosts.Count != 0;
            IList<TableColumnDefinition> result = new List<TableColumnDefinition>();
            result.Add(new TableColumnDefinition("Name", connectionChecksResourceProvider.GetString("WeldType"), scc)); // name column

            if (filletWeldPresent)
            {
                // Shown only when there is at least one fillet row; PJP and butt rows leave these
                // cells NaN, which ConvertValueNaN2Hyphen prints as a hyphen.
                result.Add(new TableColumnDefinition("ThroatThickness", connectionChecksResourceProvider.GetString("ThroadThickness"), thc) // throat thickness column
                {
                    HorizontalAlignment = HorizontalAlignment.Center, 
                    ConvertValueNaN2Hyphen = true 
                });
                result.Add(new TableColumnDefinition("LegSize", connectionChecksResourceProvider.GetString("LegSize"), thc) // leg size column
                {
                    HorizontalAlignment = HorizontalAlignment.Center, 
                    ConvertValueNaN2Hyphen = true 
                });
            }

            if (buttWeldPresent || pjpWeldPresent)
            {
                // One shared column for PJP and butt rows: the PJP rows carry the leg size of
                // their first item here, and the butt rows carry the grouping plate thickness.
                // Fillet rows leave it NaN, shown as a hyphen.
                result.Add(new TableColumnDefinition("PlateThickness", connectionChecksResourceProvider.GetString("EffectiveThroat"), thc) // plate thickness column
                {
                    HorizontalAlignment = HorizontalAlignment.Center, 
                    ConvertValueNaN2Hyphen = true 
                });
            }

            // TotalWeight, UnitCost and Cost are formatted by CoeffConverter with the report mass,
            // cost per weight and cost unit headers, matching the factor scaling applied to the
            // rows.
            result.Add(new TableColumnDefinition("TotalWeight", connectionChecksResourceProvider.GetString("TotalWeight"), cc, reportData.CuhMass)
            { HorizontalAlignment = HorizontalAlignment.Center }); // mass column
            result.Add(new TableColumnDefinition("UnitCost", connectionChecksResourceProvider.GetString("UnitCost"), cc, reportData.CuhCostWeight)
            { HorizontalAlignment = HorizontalAlignment.Center }); // unit cost column
            result.Add(new TableColumnDefinition("Cost", connectionChecksResourceProvider.GetString("Cost"), cc, reportData.CuhCost)
            { 
                Width = new GridLength(100),
                HorizontalAlignment = HorizontalAlignment.Center 
            });// cost column
            return result;
        }
    }
}
