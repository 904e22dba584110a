/*
 * Turns a sequence of requested project sections into HTML text by mapping each kind to a report
 * section object and building those objects one after another. BuildSectionsHtmlAsync creates the
 * culture-bound resource providers once. It hands them, with the shared data contract and
 * collectors, to CreateSection for every entry. The code settings section also needs a code
 * reference provider, which comes from the injected factory and the code edition data of the
 * connections.
 */
using System.Linq;
using System;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using PrideZa.Public;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Builders;

public class ProjectSectionBuilder : IProjectSectionBuilder
{
	private readonly ICodeReferenceFactory codeReferenceFactory;

	public ProjectSectionBuilder(ICodeReferenceFactory codeReferenceFactory)
	{
		this.codeReferenceFactory = codeReferenceFactory;
	}

	public async Task<string> BuildSectionsHtmlAsync(IEnumerable<ProjectSection> sections, CultureInfo culture, IBlobStorage reportStorage, ISteelSettingsProvider steelSettings, ConDataContract data, ISymbolExplanationCollector symbolCollector, IBriefSectionDataCollector briefSectionDataCollector, CancellationToken cancellationToken)
	{
		// These providers depend only on the culture, so one pair is created per call and shared
		// by all sections.
		IConnectionChecksResourceProvider connectionChecksProvider = new ConnectionChecksResourceProvider(culture);
		ISharedSettingsResourceProvider sharedSettingsProvider = new SharedSettingsResourceProvider(culture);
		List<string> sectionResults = new List<string>();
		// Select is lazy, so each section object is created only when the loop reaches it, just
		// before the cancellation check and its build.
		foreach (IReportSection item in sections.Select((ProjectSection s) => CreateSection(s, culture, connectionChecksProvider, sharedSettingsProvider, reportStorage, steelSettings, data, symbolCollector, briefSectionDataCollector)))
		{
			cancellationToken.ThrowIfCancellationRequested();
			sectionResults.Add(await item.BuildAsync(cancellationToken));
		}
		// Outputs are joined with Environment.NewLine, and an empty sections sequence yields an
		// empty string.
		return string.Join(Environment.NewLine, sectionResults);
	}

	private IReportSection CreateSection(ProjectSection section, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISharedSettingsResourceProvider sharedSettingsResourceProvider, IBlobStorage reportStorage, ISteelSettingsProvider steelSettingsProvider, ConDataContract data, ISymbolExplanationCollector symbolExplanationCollector, IBriefSectionDataCollector briefSectionDataCollector)
	{
		switch (section)
		{
		case ProjectSection.ProjectData:
			return new Sections.ProjectData(cultureInfo, connectionChecksResourceProvider, data.ProjectData);
		case ProjectSection.UserNote:
			return CreateUserNote(reportStorage, data);
		case ProjectSection.Materials:
			return new Materials(connectionChecksResourceProvider, data.Material.Values, null, SectionType.TopLevel);
		case ProjectSection.BriefCheck:
			return new BriefCheck(cultureInfo, connectionChecksResourceProvider, briefSectionDataCollector, data.DesignCode);
		case ProjectSection.SymbolExplanationInOneTable:
			return new SymbolExplanationInOneTable(symbolExplanationCollector, connectionChecksResourceProvider);
		case ProjectSection.CodeSettings:
			return CreateCodeSettings(cultureInfo, data, connectionChecksResourceProvider, sharedSettingsResourceProvider, steelSettingsProvider);
		case ProjectSection.TheoreticalBackground:
			return new TheoreticalBackground(cultureInfo, reportStorage, data.DesignCode);
		case ProjectSection.SoftwareInfo:
			return new SoftwareInfo(connectionChecksResourceProvider);
		case ProjectSection.Items:
			// Items gets an EmptySection here instead of a content section, but that entry still
			// takes a place in the newline-joined result.
			return new EmptySection();
		default:
			// Any value not listed above, including an undefined value cast to the enum, throws
			// SwitchExpressionException carrying that value.
			throw new SwitchExpressionException(section);
		}
	}

	private static UserNote CreateUserNote(IBlobStorage reportStorage, ConDataContract contract)
	{
		return new UserNote(new Services.ImageStorageService(reportStorage), contract.ProjectData.ReportCommentary, true);
	}

	private CodeSettings CreateCodeSettings(CultureInfo cultureInfo, ConDataContract data, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISharedSettingsResourceProvider sharedSettingsResourceProvider, ISteelSettingsProvider steelSettingsProvider)
	{
		CodeType designCode = data.DesignCode;
		// The code edition data of all connections goes into a set and the first element is used,
		// so with several distinct editions the pick follows set enumeration order. With no
		// connections, First throws InvalidOperationException.
		ICodeReferenceProvider steelEngineProvider = codeReferenceFactory.GetCodeReferenceProvider(designCode, data.Connections.Values.Select((ConnData connection) => connection.Header.CodeEditionData).ToHashSet().First());
		// The distinct analysis check types across all connections are collected into a set for
		// the settings provider.
		HashSet<ConnectionHeaderData.AnalysisCheckType> designType = data.Connections.Values.Select((ConnData connection) => connection.Header.AnalysisCheck).ToHashSet();
		CodeSettingsProvider codeSettingsProvider = new CodeSettingsProvider(cultureInfo, designCode, designType, steelSettingsProvider, steelEngineProvider, connectionChecksResourceProvider, sharedSettingsResourceProvider);
		return new CodeSettings(cultureInfo, codeSettingsProvider, connectionChecksResourceProvider);
	}
}
