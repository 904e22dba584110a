using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Strongly typed access to the ConnectionErrorMessage resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class ConnectionErrorMessage
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.ConnectionErrorMessage", typeof(ConnectionErrorMessage).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CircularPlateCantBeWelded => ResourceManager.GetString(nameof(CircularPlateCantBeWelded), Culture);
	}
}
