using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Error code texts of the connection commands, thrown as exception messages: each property reads
	/// its key from the resources for <see cref="Culture"/>.
	/// </summary>
	public class ErrorCodeHelper
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.ErrorCodeHelper", typeof(ErrorCodeHelper).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string END_ATT_MUST_BE_BEAM => ResourceManager.GetString(nameof(END_ATT_MUST_BE_BEAM), Culture);

		public static string END_ATY_IS_DISCRETE => ResourceManager.GetString(nameof(END_ATY_IS_DISCRETE), Culture);

		public static string OBJECT_DOESNT_EXIST => ResourceManager.GetString(nameof(OBJECT_DOESNT_EXIST), Culture);
	}
}
