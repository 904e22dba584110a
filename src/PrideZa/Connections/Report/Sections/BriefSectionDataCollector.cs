/*
 * Collects brief-section entries as a plain list. The extra Add overload wraps its arguments in a
 * BriefSectionData record and appends it, so entries keep their insertion order.
 */
using System;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace PrideZa.Connections.Report.Sections;

public class BriefSectionDataCollector : List<IBriefSectionData>, IBriefSectionDataCollector
{
    public void Add(Guid id, ConnectionHeaderData.AnalysisCheckType analysisType,
        IConnectionModel connectionModel, 
        CheckResultsData? results, ICodeEditionData codeEditionData)
    {
        this.Add(new BriefSectionData(id, analysisType, connectionModel, results, codeEditionData));
    }
}
