using System.Globalization;
using System.Resources;

namespace FrameModeler.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("FrameModeler.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string PgPiloHeader => ResourceManager.GetString(nameof(PgPiloHeader), Culture);

		public static string PgPiloHeaderTT => ResourceManager.GetString(nameof(PgPiloHeaderTT), Culture);

		public static string PgPiloTask1 => ResourceManager.GetString(nameof(PgPiloTask1), Culture);

		public static string PgPiloTask1TT => ResourceManager.GetString(nameof(PgPiloTask1TT), Culture);

		public static string PgPiloTask2 => ResourceManager.GetString(nameof(PgPiloTask2), Culture);

		public static string PgPiloTask2TT => ResourceManager.GetString(nameof(PgPiloTask2TT), Culture);

		public static string PgPiloTask3 => ResourceManager.GetString(nameof(PgPiloTask3), Culture);

		public static string PgPiloTask3TT => ResourceManager.GetString(nameof(PgPiloTask3TT), Culture);

		public static string PgPiloTask4 => ResourceManager.GetString(nameof(PgPiloTask4), Culture);

		public static string PgPiloTask4TT => ResourceManager.GetString(nameof(PgPiloTask4TT), Culture);

		public static string PgPiloTask5 => ResourceManager.GetString(nameof(PgPiloTask5), Culture);

		public static string PgPiloTask5TT => ResourceManager.GetString(nameof(PgPiloTask5TT), Culture);

		public static string PgPiloTask6 => ResourceManager.GetString(nameof(PgPiloTask6), Culture);

		public static string PgPiloTask6TT => ResourceManager.GetString(nameof(PgPiloTask6TT), Culture);

		public static string Pilo_NegativeKoeficient => ResourceManager.GetString(nameof(Pilo_NegativeKoeficient), Culture);
	}
}
