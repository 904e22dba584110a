/*
 * Reports, for an equilibrium check, the residual forces left over when the internal forces of
 * each load effect are balanced over the connection. LoadsBase supplies the load effects as a flat
 * list in which named rows start the groups. GetUnbalancedForces splits that list into groups, has
 * InternalForcesTools compute the balance of each group, and the results are written as a level-3
 * table. The section is empty unless the analysis is an equilibrium check, equilibrium checking is
 * on, and at least one group exists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

internal sealed class UnbalancedForces : LoadsBase, IReportSection
{
	private readonly ConnectionHeaderData.AnalysisCheckType analysisType;

	private readonly bool checkEquilibrium;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly IConnectionModel connectionModel;

	private readonly CultureInfo cultureInfo;

	public UnbalancedForces(CultureInfo cultureInfo, IDictionary<int, LoadEffectData> loads, IDictionary<int, InternalForcesData> forces, IDictionary<int, BeamData> beams, IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType, bool checkEquilibrium, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(loads, forces, beams, connectionModel, analysisType, checkEquilibrium, connectionChecksResourceProvider)
	{
		this.analysisType = analysisType;
		this.checkEquilibrium = checkEquilibrium;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.connectionModel = connectionModel;
		this.cultureInfo = cultureInfo;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		bool isEquilibriumCheck = analysisType == ConnectionHeaderData.AnalysisCheckType.EquilibriumCheck;
		// The forces are computed before the applicability test, so the grouping runs even when
		// the section turns out empty.
		List<LoadsBase.InternalForcesViewModel> unbalancedForces = GetUnbalancedForces();
		if (!isEquilibriumCheck || !checkEquilibrium || unbalancedForces.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder stringBuilder = new StringBuilder();
		string text = connectionChecksResourceProvider.GetString("UnbalancedForces");
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, text, "UnbalancedForces"));
		IEnumerable<TableColumnDefinition> tableColumnsDefinition = GetTableColumnsDefinition(false);
		string value = ProtocolHelpers.WriteSimpleTable(new SimpleTable(unbalancedForces, tableColumnsDefinition), cultureInfo);
		stringBuilder.AppendLine(value);
		return Task.FromResult(stringBuilder.ToString());
	}

	private List<LoadsBase.InternalForcesViewModel> GetUnbalancedForces()
	{
		IList<LoadsBase.InternalForcesViewModel> loadEffects = GetLoadEffects();
		// The number of groups equals the number of rows with a non-empty name.
		int namedCount = loadEffects.Count((LoadsBase.InternalForcesViewModel x) => x.Name != string.Empty);
		Dictionary<string, List<InternalForcesData>> dictionary = new Dictionary<string, List<InternalForcesData>>();
		for (int i = 0; i < namedCount; i++)
		{
			// Every group is given the same size, total rows divided by group count in integer
			// division. For example, 6 rows with 2 names give groups of 3 rows starting at rows 0
			// and 3.
			string name = loadEffects[i * loadEffects.Count / namedCount].Name;
			// A nine-digit zero-padded index is appended so that load effects sharing a name still
			// get distinct dictionary keys; group 2 named "LE1" becomes "LE1000000002".
			string str = i.ToString().PadLeft(9, '0');
			string text = name + str;
			dictionary.Add(text, new List<InternalForcesData>());
			for (int j = 0; j < loadEffects.Count / namedCount; j++)
			{
				dictionary[text].Add(loadEffects[i * loadEffects.Count / namedCount + j].Forces);
			}
		}
		List<LoadsBase.InternalForcesViewModel> list = new List<LoadsBase.InternalForcesViewModel>();
		foreach (KeyValuePair<string, List<InternalForcesData>> item in dictionary)
		{
			InternalForcesData unbalancedForces = InternalForcesTools.CalcLoadBalance(item.Value, connectionModel);
			// Removing the last nine characters restores the original load effect name; the second
			// column is left empty.
			list.Add(new LoadsBase.InternalForcesViewModel(item.Key.Remove(item.Key.Length - 9), string.Empty, unbalancedForces));
		}
		return list;
	}
}
