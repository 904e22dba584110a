/*
 * Renders a results chapter as an HTML table with one block of rows per collected connection. In
 * each block, a name cell and a parameter cell span all of that connection's check rows, and each
 * check gets its own item, value and status cells. For each collected entry, GetParameters lists
 * cross-sections, material, bolt assemblies and the analysis type caption. GetConnectionResults
 * turns the stored results into rows according to the analysis type and adds a design code row.
 * Model text is HTML-encoded through Encode before it is written, and an empty collector produces
 * an empty string with no header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using CI.Common.UnitConverters;
using GALVENO.StructModel.CodeEditions;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.WsBase.Converters;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Linq;
using static CI.Extension;

namespace PrideZa.Connections.Report.Sections;

/// <inheritdoc cref="IReportSection"/>
internal class BriefCheck : IReportSection
{
    private readonly CultureInfo culture;
    private readonly IConnectionChecksResourceProvider resourceProvider;
    /// <summary>
    /// The per-connection entries; their count decides whether the section is written at all, and
    /// their order sets the order of the table blocks.
    /// </summary>
    private readonly IBriefSectionDataCollector data;
    /// <summary>
    /// A single design code shared by every connection in the table; it decides whether a design
    /// code row is appended.
    /// </summary>
    private readonly CodeType designCode;

    public BriefCheck(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, IBriefSectionDataCollector briefSectionDataCollector, CodeType designCode)
    {
        this.culture = cultureInfo;
        this.resourceProvider = connectionChecksResourceProvider;
        this.data = briefSectionDataCollector;
        this.designCode = designCode;
    }

    /// <inheritdoc/>
    public Task<string> BuildAsync(CancellationToken cancellationToken)
    {
        // With nothing collected the section returns an empty string, so not even the chapter
        // headers appear.
        if (this.data.Count == 0)
        {
            return Task.FromResult(string.Empty);
        }

        StringBuilder report = new StringBuilder();
        
        // CHAPTER A3.RESULTS
        string resultsChapter = this.resourceProvider.GetString(Properties.Resources.Id.Results);
        report.AppendLine(ProtocolHelpers.WriteChapterHeader(1, resultsChapter, "BriefCheck"));

        // A level-5 summary subheader follows the level-1 results chapter header, and the table
        // goes under it.
        report.AppendLine(ProtocolHelpers.WriteChapterHeader(5, this.resourceProvider.GetString(Properties.Resources.Id.Summary), "BriefCheckSummary"));
        this.AppendBriefCheckTable(report);
        
        return Task.FromResult(report.ToString());
    }

    private void AppendBriefCheckTable(StringBuilder sb)
    {
        sb.AppendLine(ProtocolHelpers.WriteBeginTable());
        // Five header cells: name, parameters, results and two blank ones. They line up with the
        // first row of each block, which holds name, parameters, item, value and status.
        ProtocolHelpers.AppendTableHead(sb,
            this.resourceProvider.GetString(Properties.Resources.Id.Name),
            this.resourceProvider.GetString(Properties.Resources.Id.Parameters),
            this.resourceProvider.GetString(Properties.Resources.Id.Results),
            string.Empty,
            string.Empty);
        sb.AppendLine(ProtocolHelpers.WriteBeginTableBody());

        foreach (IBriefSectionData briefSectionData in this.data)
        {
            var parameters = this.GetParameters(briefSectionData.AnalysisType, briefSectionData.ConnectionModel);
            
            List<RowDetail> checks = this.GetConnectionResults(
                briefSectionData.AnalysisType,
                briefSectionData.CodeEditionData,
                briefSectionData.ConnectionModel,
                briefSectionData.Results);
            // Math.Max keeps the rowspan at least 1 when a connection yields no checks, so the
            // attribute stays valid. For example, 3 checks give rowspan="3", so the name and
            // parameter cells cover the opening row and the two rows after it.
            int multiRow = Math.Max(1, checks.Count);

            sb.AppendLine("<tr>");
            sb.AppendLine($"<td rowspan=\"{multiRow}\">{Encode(briefSectionData.ConnectionModel.Name)}</td>");
            // The parameters are already encoded by GetParameters; joining them with <br/> puts
            // each one on its own line inside the cell.
            sb.AppendLine($"<td rowspan=\"{multiRow}\">{string.Join("<br/>", parameters)}</td>");

            AppendCheckRows(sb, checks);

            // AppendCheckRows leaves its last row open, and this tag closes it. With no checks, it
            // closes the row that holds only the name and parameter cells.
            sb.AppendLine("</tr>");
        }

        sb.AppendLine(ProtocolHelpers.WriteEndTableBody());
        sb.AppendLine(ProtocolHelpers.WriteEndTable());
    }

    /// <summary>
    /// The first check shares the row the caller already opened, so no &lt;tr&gt; is written for
    /// index 0, and every row except the last is closed here. With three checks, check 0 writes
    /// cells plus "&lt;/tr&gt;", check 1 writes "&lt;tr&gt;", cells and "&lt;/tr&gt;", and check 2
    /// writes "&lt;tr&gt;" and cells only.
    /// </summary>
    private static void AppendCheckRows(StringBuilder sb, List<RowDetail> checks)
    {
        foreach ((RowDetail check, int index) in checks.Select((check, index) => (check, index)))
        {
            if (index != 0)
            {
                sb.AppendLine("<tr>");
            }
            
            sb.AppendLine($"<td>{check.ItemName}</td>");
            sb.AppendLine($"<td>{check.Value}</td>");
            sb.AppendLine($"<td>{check.Status}</td>");

            if (index != checks.Count - 1)
            {
                sb.AppendLine("</tr>");
            }
        }
    }

    /// <summary>
    /// Stiffness analyses produce an analysed-member row plus one row per rotational stiffness and
    /// one per axial stiffness. Other analyses produce a load factor row (only for ULS with
    /// capacity data) plus one row per summary check. In every case, a design code row is appended
    /// last when the code type has a steel or concrete edition.
    /// </summary>
    private List<RowDetail> GetConnectionResults(ConnectionHeaderData.AnalysisCheckType analysisCheck,
        ICodeEditionData codeEditionData,
        IConnectionModel connectionModel,
        CheckResultsData? resData)
    {
        var statusConverter = new CheckStatusConverter();
        var checkValueConverter = new CheckValueConverter();
        var stifDegConverter = new STIF_FG_AngleConverter();
        var stifKgConverter = new STIF_F_GConverter();

        // Each converter is called once on 1.0 with the "signOnly" parameter to get a suffix
        // string, which is then appended after every converted value.
        string stToString = (string)((StraightConverter)stifDegConverter).Convert(1.0, typeof(string), "signOnly", null);
        string stffastToString = (string)stifKgConverter.Convert(1.0, typeof(string), "signOnly", null);

        List<RowDetail> checks = new();

        if (analysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
        {
            // The analysed member is the first beam that is neither negative nor bearing; if there
            // is none, the row is still added with an empty value.
            var analysedMember = connectionModel.Beams.Values.FirstOrDefault(beam => !beam.IsNegative() && !beam.IsBearingMember);
            string analysedMemberName = analysedMember == null ? string.Empty : Encode(analysedMember.Name);

            checks.Add(new RowDetail()
            {
                ItemName = this.resourceProvider.GetString(Properties.Resources.Id.AnalysedMemberCaption),
                Value = analysedMemberName,
            });

            string compName = string.Empty;
            if (resData?.Stiffnesess != null)
            {
                foreach (var stiff in resData.Stiffnesess.Values)
                {
                    // compName carries forward, so a stiffness with a blank Component reuses the
                    // last non-blank name. Because the variable is shared, this continues into the
                    // axial loop; for example, components "A", "", "B" label their rows A, A and
                    // B.
                    compName = string.IsNullOrWhiteSpace(stiff.Component) ? compName : stiff.Component;
                    checks.Add(new RowDetail()
                    {
                        ItemName = string.Format("Sj,ini({0}, {1})", compName, Encode(stiff.LoadCase)),
                        Value = $"{(string)((StraightConverter)stifDegConverter).Convert(stiff.Sjini, typeof(string), null, this.culture)} {stToString}",
                        Status = stiff.KyzClassification,
                    });
                }
            }

            if (resData?.StiffnesessAxial != null)
            {
                foreach (var stiff in resData.StiffnesessAxial.Values)
                {
                    compName = string.IsNullOrWhiteSpace(stiff.Component) ? compName : stiff.Component;
                    checks.Add(new RowDetail()
                    {
                        ItemName = $"Sj({compName}, {Encode(stiff.LoadCase)})",
                        Value = $"{(string)stifKgConverter.Convert(stiff.Kx, typeof(string), null, this.culture)} {stffastToString}",
                        Status = string.Empty,
                    });
                }
            }
            
        }
        else
        {
            if (analysisCheck == ConnectionHeaderData.AnalysisCheckType.ULS)
            {
                if (resData?.TotalCapacity != null)
                {
                    // Zero marks "not yet set", so leading zeros are skipped and the minimum is
                    // taken over the rest. For example, 80, 65, 90 gives 65 and 0, 70 gives 70,
                    // but 70, 0 gives 0. An empty collection still adds a row with 0.
                    double loadFactor = 0;
                    foreach (var tc in resData.TotalCapacity.Values)
                    {
                        if (loadFactor.IsEqual(0))
                        {
                            loadFactor = tc.AppliedLoadPercentage;
                        }
                        else
                        {
                            loadFactor = Math.Min(tc.AppliedLoadPercentage, loadFactor);
                        }
                    }

                    // The percent suffix is appended directly after the number, with no space,
                    // unlike the stiffness units.
                    var percentToString = (string)((StraightConverter)checkValueConverter).Convert(1.0, typeof(string), "signOnly", null);

                    checks.Add(new RowDetail()
                    {
                        ItemName = this.resourceProvider.GetString(Properties.Resources.Id.LoadFactor),
                        Value = $"{((StraightConverter)checkValueConverter).Convert(loadFactor, typeof(string), null, this.culture)}{percentToString}",
                    });
                }
            }

            if (resData?.Summary != null)
            {
                foreach (var check in resData.Summary.Values)
                {
                    // The status cell stays empty for the listed contexts; only checks in any
                    // other context get a converted check status.
                    RowDetail detail = new()
                    {
                        ItemName = check.Name,
                        Value = Encode(check.UnityCheckMessage(this.culture)),
                        Status = check.CheckContext == SummaryCheckResData.Context.Info
                            || check.CheckContext == SummaryCheckResData.Context.Warning
                            || check.CheckContext == SummaryCheckResData.Context.Ok
                            || check.CheckContext == SummaryCheckResData.Context.Error
                            || check.CheckContext == SummaryCheckResData.Context.ComponentCanNotBeChecked
                            || check.CheckContext == SummaryCheckResData.Context.ExternalCheckProvider
                            ? string.Empty
                            : (string)statusConverter.Convert(check.CheckStatus, typeof(string), null, this.culture),
                    };
                    checks.Add(detail);
                }
            }
        }

        // The design code row comes after all result rows, whatever the analysis type.
        if (CodeEditionDataHelper.ExistsSteelOrConcreteEditionForCodeType(designCode))
        {
            string designCodeStr = codeEditionData.GetDesignCodeSpecification(designCode);

            checks.Add(new RowDetail()
            {
                ItemName = this.resourceProvider.GetString(Properties.Resources.Id.DesignCode),
                Value = designCodeStr,
            });
        }

        return checks;
    }

    /// <summary>
    /// Cross-sections are de-duplicated by Id, and TryAdd keeps the first beam's entry. Each
    /// cross-section's material is taken from its first component. If all sections share one
    /// material Id, the names are listed plainly and the material becomes its own parameter;
    /// otherwise each name carries its material in parentheses, such as "A(M1),B(M2)".
    /// </summary>
    private List<string> GetParameters(ConnectionHeaderData.AnalysisCheckType analysisType, IConnectionModel connectionModel)
    {
        List<string> parameters = new List<string>();

        Dictionary<int, (ICrossSection, IMaterial)> dict = new Dictionary<int, (ICrossSection, IMaterial)>();
        
        foreach (var beam in connectionModel.Beams.Values)
        {
            var crossSection = beam.CrossSection;
            var material = crossSection.Components.Items[0].Material;

            dict.TryAdd(crossSection.Id, (crossSection, material));
        }

        // With no beams the Distinct count is 0, so this is false and the cross-section parameter
        // is an empty string.
        bool haveSameMaterial = dict.Values.Select(x => x.Item2.Id).Distinct().Count() == 1;

        var crossSectionNames = haveSameMaterial
                ? string.Join(",", dict.Values.Select(x => Encode(x.Item1.Name)))
                : string.Join(",", dict.Values.Select(x => Encode(x.Item1.Name) + "(" + Encode(x.Item2.Name) + ")"));
        parameters.Add(crossSectionNames);

        if (haveSameMaterial)
        {
            parameters.Add(Encode(dict.Values.First().Item2.Name));
        }

        // Distinct bolt assembly names across all connector grids; the line is only added when at
        // least one grid exists.
        var grouted = connectionModel.ConnectorGrids.Values
            .Select(grid => grid.FastenerProperties.BoltAssemblyName).Distinct();
        if (grouted.Any())
        {
            parameters.Add(string.Join(",", grouted));
        }

        // The analysis type caption is always the last parameter.
        parameters.Add(ConnectionSummary.GetAnalysisTypeCaption(this.resourceProvider, analysisType));

        return parameters;
    }
    
    private static string Encode(string? str)
    {
        return ProtocolHelpers.HtmlEncode(str);
    }

    /// <summary>
    /// Fields left unset stay null, and interpolating a null writes nothing, so a missing Status
    /// renders as an empty cell.
    /// </summary>
    private struct RowDetail
    {
        public string ItemName;
        public string Value;
        public string Status;
    }
}
