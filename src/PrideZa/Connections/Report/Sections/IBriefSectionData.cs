/*
 * Read-only bundle of one connection's analysis type, model, check results and code edition data.
 */
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Sections;

public interface IBriefSectionData
{
	ConnectionHeaderData.AnalysisCheckType AnalysisType { get; }

	IConnectionModel ConnectionModel { get; }

	CheckResultsData Results { get; }

	ICodeEditionData CodeEditionData { get; }
}
