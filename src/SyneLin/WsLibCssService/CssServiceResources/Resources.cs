using System.Globalization;
using System.Resources;

namespace SyneLin.WsLibCssService.CssServiceResources
{
	/// <summary>
	/// Strongly typed access to the cross-section service's resource strings: each property reads its
	/// key from the resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.WsLibCssService.CssServiceResources.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CreateSMFromWSException => ResourceManager.GetString(nameof(CreateSMFromWSException), Culture);
	}
}
