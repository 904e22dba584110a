using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Message texts of the general weld command (read by fixed keys, not by number): each property
	/// reads its key from the resources for <see cref="Culture"/>.
	/// </summary>
	public class StringResources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.StringResources", typeof(StringResources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Combination2PlatesNotPossible => ResourceManager.GetString(nameof(Combination2PlatesNotPossible), Culture);

		public static string InvalidCommandParameter => ResourceManager.GetString(nameof(InvalidCommandParameter), Culture);

		public static string MembersCannotBeTheSame => ResourceManager.GetString(nameof(MembersCannotBeTheSame), Culture);

		public static string ParallelWeldSelection => ResourceManager.GetString(nameof(ParallelWeldSelection), Culture);

		public static string PlatesCannotBeTheSame => ResourceManager.GetString(nameof(PlatesCannotBeTheSame), Culture);

		public static string SegmentsOfPlateNotFound => ResourceManager.GetString(nameof(SegmentsOfPlateNotFound), Culture);

		public static string WeldItemIsNotPerpendicularToPlate => ResourceManager.GetString(nameof(WeldItemIsNotPerpendicularToPlate), Culture);
	}
}
