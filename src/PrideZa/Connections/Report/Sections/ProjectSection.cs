/*
 * Sections of a project-wide report, as returned by IProjectSectionsProvider, numbered from zero
 * at ProjectData.
 */
namespace PrideZa.Connections.Report.Sections;

public  enum ProjectSection
{
	ProjectData = 0,
	UserNote,
	Materials,
	BriefCheck,
	Items,
	SymbolExplanationInOneTable,
	CodeSettings,
	TheoreticalBackground,
	SoftwareInfo
}
