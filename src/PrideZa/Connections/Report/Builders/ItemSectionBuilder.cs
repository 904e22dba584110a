/*
 * Collects report sections in the order they are added and joins their built text into one string,
 * checking for cancellation before starting and before each section. Callers get a builder from
 * Create, chain AddSection calls, then await BuildAsync, which builds the sections one after
 * another rather than in parallel.
 */
using System;
using PrideZa.Connections.Report.Sections;
using PrideZa.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Builders;

internal class ItemSectionBuilder
{
	private readonly List<IReportSection> sections = [];

	private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.builder");

	public static ItemSectionBuilder Create()
	{
		return new ItemSectionBuilder();
	}

	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		using IDisposable operationContext = ideaLogger.PushOperation("Build()");
		cancellationToken.ThrowIfCancellationRequested();
		StringBuilder parts = new StringBuilder();
		ideaLogger.LogDebug("Building report for {Count} sections", sections.Count);
		foreach (IReportSection section in sections)
		{
			cancellationToken.ThrowIfCancellationRequested();
			ideaLogger.LogDebug("Logging section {SectionType}", section.GetType().Name);
			// No separator is inserted, so each section's output follows the previous one
			// directly.
			parts.Append(await section.BuildAsync(cancellationToken));
		}
		return parts.ToString();
	}

	public ItemSectionBuilder AddSection(IReportSection section)
	{
		sections.Add(section);
		return this;
	}
}
