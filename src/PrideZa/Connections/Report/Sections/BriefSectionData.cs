/*
 * Positional record carrying one connection's analysis type, model, optional results and code
 * edition data for the brief results table.
 */
using System;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using SyneLin.Connections.Model;

namespace PrideZa.Connections.Report.Sections;

internal record BriefSectionData(Guid Id, ConnectionHeaderData.AnalysisCheckType AnalysisType,
    IConnectionModel ConnectionModel, CheckResultsData? Results, ICodeEditionData CodeEditionData) : IBriefSectionData;
