/*
 * Marks a section as top-level or as nested inside another section.
 */
namespace PrideZa.Connections.Report.Sections;

internal enum SectionType
{
	TopLevel,
	Nested
}
