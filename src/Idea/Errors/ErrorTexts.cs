using System.Globalization;
using System.Resources;

namespace Idea.Errors
{
	/// <summary>
	/// Strongly typed access to the ErrorTexts resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class ErrorTexts
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("Idea.Errors.ErrorTexts", typeof(ErrorTexts).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string PlaneXZIsParallelToBeam => ResourceManager.GetString(nameof(PlaneXZIsParallelToBeam), Culture);

		public static string PlatesAreNotPresent => ResourceManager.GetString(nameof(PlatesAreNotPresent), Culture);

		public static string UncomputableCut => ResourceManager.GetString(nameof(UncomputableCut), Culture);
	}
}
