/*
 * Maps one ItemSection value to an IReportSection, whose BuildAsync then produces that section's
 * content string.
 */
using PrideZa.Connections.Report.Sections;

namespace PrideZa.Connections.Report.Factories
{
	internal interface IReportSectionFactory
	{
		IReportSection Create(ItemSection reportSection);
	}
}
