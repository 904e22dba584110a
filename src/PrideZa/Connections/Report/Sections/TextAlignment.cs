/*
 * Horizontal text alignment, either left or centred; there is no right option.
 */
namespace PrideZa.Connections.Report.Sections;

internal enum TextAlignment
{
	Left,
	Center
}
