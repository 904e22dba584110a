/*
 * A list of IBriefSectionData with an extra Add overload that builds an entry from its parts plus
 * a Guid; IBriefSectionData itself has no Guid member.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using GALVENO.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Sections;

public interface IBriefSectionDataCollector : IList<IBriefSectionData>
{
	void Add(Guid id, ConnectionHeaderData.AnalysisCheckType analysisType, IConnectionModel connectionModel, CheckResultsData results, ICodeEditionData codeEditionData);
}
