using System.Globalization;
using System.Resources;

namespace SyneLin.Connections.Texts
{
	/// <summary>
	/// Strongly typed access to the SRc resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class SRc
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.Texts.SRc", typeof(SRc).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CommandTextBeamIsNotInModelFormat => ResourceManager.GetString(nameof(CommandTextBeamIsNotInModelFormat), Culture);

		public static string CommandTextCantMixFreeEndWithOthers => ResourceManager.GetString(nameof(CommandTextCantMixFreeEndWithOthers), Culture);
	}
}
