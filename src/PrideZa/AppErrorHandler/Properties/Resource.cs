using System.Globalization;
using System.Resources;

namespace PrideZa.AppErrorHandler.Properties
{
	/// <summary>
	/// Strongly typed access to the Resource resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resource
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.AppErrorHandler.Properties.Resource", typeof(Resource).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Error => ResourceManager.GetString(nameof(Error), Culture);

		public static string Information => ResourceManager.GetString(nameof(Information), Culture);

		public static string Warning => ResourceManager.GetString(nameof(Warning), Culture);
	}
}
