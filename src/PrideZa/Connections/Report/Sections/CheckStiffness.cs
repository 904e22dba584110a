/*
 * Builds the stiffness part of a connection check report as one text string, and only for
 * nonlinear analysis. BuildAsync reads the bending and axial stiffness rows from the results
 * dictionaries and writes a chapter header and table for each set into a single StringBuilder
 * through ProtocolHelpers, bending before axial. It registers the tables it printed with the
 * symbol explanation collector and may append a separate explanation table after them. The
 * column-definition methods map StiffnessChekData properties to localized captions or symbols, and
 * to the unit converters that the constructor creates once for every table.
 */
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Extensions;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
    /// <summary>
    /// Each BuildAsync call starts with a fresh builder and table list, but it passes its tables to
    /// the same collector, so every call registers them again.
    /// </summary>
    public class CheckStiffness : IReportSection
    {
        private readonly System.Globalization.CultureInfo cultureInfo;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// This may be null; BuildAsync then writes no stiffness chapter at all instead of
        /// throwing.
        /// </summary>
        private readonly CheckResultsData? results;
        /// <summary>
        /// This is the only input that decides whether the section produces any text.
        /// </summary>
        private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
        private readonly ReportSetupData reportSetupData;
        private readonly ISymbolExplanationCollector symbolExplanationCollector;
        /// <summary>
        /// Besides choosing the report type, this value suppresses the separate explanation table
        /// when it is Detailed.
        /// </summary>
        private readonly TypeReport typeReport;

        /// <summary>
        /// One converter instance serves every column that names it. For example,
        /// stiffFgAngleConverter formats four columns: Kyz, Sjini, KyzLimitRigid and
        /// KyzLimitPinned.
        /// </summary>
        private readonly CI.Common.UnitConverters.BendMomentConverter bendMomentConverter;
        private readonly CI.Common.UnitConverters.RotationConverter rotationConverter;
        private readonly CI.Common.UnitConverters.STIF_FG_AngleConverter stiffFgAngleConverter;
        private readonly SpecialCharactersConverter sccConverter;
        private readonly CI.Common.UnitConverters.GLConverter glConverter;
        private readonly CI.Common.UnitConverters.ForceConverter forceConverter;
        private readonly CI.Common.UnitConverters.PLConverter plConverter;
        private readonly CI.Common.UnitConverters.STIF_F_GConverter stifFgConverter;

        public CheckStiffness(
            System.Globalization.CultureInfo cultureInfo,
            IConnectionChecksResourceProvider connectionChecksResourceProvider, 
            CheckResultsData? results, 
            ConnectionHeaderData.AnalysisCheckType analysisType,
            ReportSetupData reportSetupData,
            ISymbolExplanationCollector symbolExplanationCollector,
            TypeReport typeReport)
        {
            this.cultureInfo = cultureInfo;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.results = results;
            this.analysisType = analysisType;
            this.reportSetupData = reportSetupData;
            this.symbolExplanationCollector = symbolExplanationCollector;
            this.typeReport = typeReport;

            // The constructor stores its dependencies without checking them for null, and builds
            // all converters here so the column methods can share them.
            bendMomentConverter = new CI.Common.UnitConverters.BendMomentConverter();
            rotationConverter = new CI.Common.UnitConverters.RotationConverter();
            stiffFgAngleConverter = new CI.Common.UnitConverters.STIF_FG_AngleConverter();
            sccConverter = new SpecialCharactersConverter();
            glConverter = new CI.Common.UnitConverters.GLConverter();
            forceConverter = new CI.Common.UnitConverters.ForceConverter();
            plConverter = new CI.Common.UnitConverters.PLConverter();
            stifFgConverter = new CI.Common.UnitConverters.STIF_F_GConverter();
        }

        /// <summary>
        /// The work runs synchronously and the returned task is already complete, so the token is
        /// never checked once building begins.
        /// </summary>
        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // Stiffness tables are produced only for nonlinear analysis; every other analysis type
            // yields an empty section.
            if (analysisType != ConnectionHeaderData.AnalysisCheckType.NonlinearAnalysis)
            {
                return Task.FromResult(string.Empty);
            }

            // Chapters are appended to this one builder in call order, so the report text follows
            // the order of the blocks below.
            StringBuilder stringBuilder = new StringBuilder();
            List<SimpleTable> printedTables = [];

            // ToList copies the dictionary values, so the tables are built from a snapshot of the
            // rows taken here.
            var stiffnessBending = results?.Stiffnesess?.Values.ToList();
            // The null-conditional makes a missing results object or dictionary compare as not
            // greater than zero, so no chapter is written.
            if (stiffnessBending?.Count > 0)
            {
                // Bending is written before axial, which fixes chapter order in the report and
                // table order in printedTables.
                printedTables.AddRange(AddBendingStiffnesses(stringBuilder, stiffnessBending));
            }

            // If this list is null or empty, no axial chapter is written, and the bending tables
            // are unaffected.
            var stiffnessAxial = results?.StiffnesessAxial?.Values.ToList();
            if (stiffnessAxial?.Count > 0)
            {
                printedTables.AddRange(AddAxialStiffnesses(stringBuilder, stiffnessAxial));
            }

            // All printed tables are registered for symbol explanations even when the separate
            // explanation table below is skipped.
            symbolExplanationCollector.Add(printedTables);

            // The separate explanation table is written only for non-detailed reports that printed
            // at least one table and whose setup asks for separated explanations.
            if (typeReport != TypeReport.Detailed && // does not generate explanation extra for Detailed
                printedTables.Count > 0 && 
                reportSetupData.IsExplanationTableSeparated())
            {
                AddExplanations(stringBuilder, printedTables);
            }

            // A nonlinear analysis with no stiffness rows still returns an empty string, because
            // nothing was appended and the explanation block was skipped.
            return Task.FromResult(stringBuilder.ToString());
        }

        /// <summary>
        /// Writes one level-3 chapter header followed by one table, and returns that table for
        /// explanation collection.
        /// </summary>
        private IList<SimpleTable> AddAxialStiffnesses(StringBuilder stringBuilder, List<StiffnessChekData> currentResults)
        {
            // This key differs from both bending keys, which keeps all three stiffness chapters
            // separately addressable.
            string chapterKey = "CheckStiffness_Axial";
            string chapterName = connectionChecksResourceProvider.GetString("StiffnessAxial");
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapterName, chapterKey));

            // Each column binds to a StiffnessChekData property by name, so renaming a property
            // silently breaks its column unless nameof is kept.
            SimpleTable simpleTableDefinition = new SimpleTable(currentResults, GetAxialStiffnessTableColumnsDefinition());
            stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTableDefinition, cultureInfo));

            // A one-element list is returned so that BuildAsync can merge the bending and axial
            // results with AddRange.
            return [simpleTableDefinition];
        }

        /// <summary>
        /// Writes two tables over the same rows: the classification table first, then the secant
        /// stiffness table under its own chapter.
        /// </summary>
        private IList<SimpleTable> AddBendingStiffnesses(StringBuilder stringBuilder, List<StiffnessChekData> currentResults)
        {
            // The classification chapter is written first, ahead of the secant stiffness chapter
            // that comes next.
            string chapterKey = "CheckStiffness_BendingClassification";
            string chapterName = connectionChecksResourceProvider.GetString("StiffnesBending");
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapterName, chapterKey));

            SimpleTable simpleTableDefinition = new SimpleTable(currentResults, GetBendingStiffnessClassificationTableColumnsDefinition());
            stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTableDefinition, cultureInfo));

            // Chapter keys must stay distinct within the report, so the second table reuses the
            // variables with a new key.
            chapterKey = "CheckStiffness_Bending";
            // The "Sjs" resource also serves as the explanation text of the Kyz column, so the
            // chapter title and the symbol explanation share one string.
            chapterName = connectionChecksResourceProvider.GetString("Sjs");
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapterName, chapterKey));

            SimpleTable secondSimpleTableDefinition = new SimpleTable(currentResults, GetBendingStiffnessTableColumnsDefinition());
            stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(secondSimpleTableDefinition, cultureInfo));

            // Both tables are returned so their symbols are explained along with the axial
            // table's.
            return [simpleTableDefinition, secondSimpleTableDefinition];
        }

        /// <summary>
        /// Writes one explanation block covering every printed table, under its own section key. It
        /// has no per-table headers or grids.
        /// </summary>
        private void AddExplanations(StringBuilder stringBuilder, ICollection<SimpleTable> printedTables)
        {
            string sectionName = connectionChecksResourceProvider.GetString("Explanation");
            string sectionKey = "CheckStiffness_Explanation";
            stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(printedTables, sectionName, sectionKey, cultureInfo));
        }

        /// <summary>
        /// The axial table has seven columns. NMjrd is formatted with forceConverter here, whereas
        /// the bending classification table formats the same property with bendMomentConverter.
        /// None of these columns passes an explanation text argument.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetAxialStiffnessTableColumnsDefinition()
        {
            return new TableColumnDefinition[]
            {
                new TableColumnDefinition(nameof(StiffnessChekData.Name), connectionChecksResourceProvider.GetString("Name"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Component), connectionChecksResourceProvider.GetString("Component"), sccConverter), 
                new TableColumnDefinition(nameof(StiffnessChekData.LoadCase), connectionChecksResourceProvider.GetString("Loads"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Nx), "N", forceConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.NMjrd), "Nj,Rd", forceConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Dx), "dx", plConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Kx), "St", stifFgConverter)
            };
        }

        /// <summary>
        /// The secant stiffness table has six columns. Kyz is shown with the subscripted symbol S
        /// j,s and Ryz with Φ, and only these two columns carry an explanation text from resources.
        /// The component caption uses the "ComponentShort" resource, unlike the axial table.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetBendingStiffnessTableColumnsDefinition()
        {
            return new TableColumnDefinition[]
            {
                new TableColumnDefinition(nameof(StiffnessChekData.Name), connectionChecksResourceProvider.GetString("Name"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Component), connectionChecksResourceProvider.GetString("ComponentShort"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.LoadCase), connectionChecksResourceProvider.GetString("Loads"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Myz), "M", bendMomentConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Kyz), ProtocolHelpers.WriteSubscriptValue("S", "j,s"), stiffFgAngleConverter, connectionChecksResourceProvider.GetString("Sjs")),
                new TableColumnDefinition(nameof(StiffnessChekData.Ryz), "Φ", rotationConverter, connectionChecksResourceProvider.GetString("Rotdef"))
            };
        }

        /// <summary>
        /// The classification table has ten columns over the same rows as the secant table. Five of
        /// them (NMjrd, Sjini, RyzCapacity, KyzLimitRigid and KyzLimitPinned) carry resource
        /// explanation texts, while TheoreticalLength and the text column KyzClassification do not.
        /// KyzClassification is formatted with sccConverter like the name columns.
        /// </summary>
        private IEnumerable<TableColumnDefinition> GetBendingStiffnessClassificationTableColumnsDefinition()
        {
            return new TableColumnDefinition[]
            {
                new TableColumnDefinition(nameof(StiffnessChekData.Name), connectionChecksResourceProvider.GetString("Name"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.Component), connectionChecksResourceProvider.GetString("ComponentShort"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.LoadCase), connectionChecksResourceProvider.GetString("Loads"), sccConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.NMjrd), ProtocolHelpers.WriteSubscriptValue("M", "j,Rd"), bendMomentConverter, connectionChecksResourceProvider.GetString("MjRd")),
                new TableColumnDefinition(nameof(StiffnessChekData.Sjini), ProtocolHelpers.WriteSubscriptValue("S", "j,ini"), stiffFgAngleConverter, connectionChecksResourceProvider.GetString("Sjini")),
                new TableColumnDefinition(nameof(StiffnessChekData.RyzCapacity), "Φc", rotationConverter, connectionChecksResourceProvider.GetString("Fic")),
                new TableColumnDefinition(nameof(StiffnessChekData.TheoreticalLength), "L", glConverter),
                new TableColumnDefinition(nameof(StiffnessChekData.KyzLimitRigid), ProtocolHelpers.WriteSubscriptValue("S", "j,R"), stiffFgAngleConverter, connectionChecksResourceProvider.GetString("Sjr")),
                new TableColumnDefinition(nameof(StiffnessChekData.KyzLimitPinned), ProtocolHelpers.WriteSubscriptValue("S", "j,P"), stiffFgAngleConverter, connectionChecksResourceProvider.GetString("Sjp")),
                new TableColumnDefinition(nameof(StiffnessChekData.KyzClassification), connectionChecksResourceProvider.GetString("ClassificationShort"), sccConverter)
            };
        }
    }
}
