using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Strongly typed access to the Resource resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resource
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.Resource", typeof(Resource).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string errCutIsParallelWithBeam => ResourceManager.GetString(nameof(errCutIsParallelWithBeam), Culture);

		public static string errCutPointInsideRegion => ResourceManager.GetString(nameof(errCutPointInsideRegion), Culture);

		public static string errCutRegionIsNotClosed => ResourceManager.GetString(nameof(errCutRegionIsNotClosed), Culture);
	}
}
