/*
 * Holds four mutable flange and web dimensions of a connection section, each defaulting to 0.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	internal class PrequalifiedConnectionSectionParametres
	{
		public double FlangeWidth { get; set; }

		public double FlangeThickness { get; set; }

		public double WebWidth { get; set; }

		public double WebThickness { get; set; }
	}
}
