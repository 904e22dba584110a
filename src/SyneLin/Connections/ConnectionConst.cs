using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Message texts of the connector grid command: each property reads its key from the resources
	/// for <see cref="Culture"/>.
	/// </summary>
	public class ConnectionConst
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.ConnectionConst", typeof(ConnectionConst).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string BadConector => ResourceManager.GetString(nameof(BadConector), Culture);

		public static string BeamWrongOrder => ResourceManager.GetString(nameof(BeamWrongOrder), Culture);

		public static string NotExistBasePlate => ResourceManager.GetString(nameof(NotExistBasePlate), Culture);

		public static string NotSupportedCrossSection => ResourceManager.GetString(nameof(NotSupportedCrossSection), Culture);

		public static string PlatesNotParallel => ResourceManager.GetString(nameof(PlatesNotParallel), Culture);

		public static string RefPlateNotExist => ResourceManager.GetString(nameof(RefPlateNotExist), Culture);

		public static string WrongParam => ResourceManager.GetString(nameof(WrongParam), Culture);

		/// <summary>Message that the horizontal contact plates lie farther apart than the limit: the text
		/// <c>HorPlatesTooFarMsg</c> formatted with the limit and the allowed minimum distance.</summary>
		public static string HorPlatesTooFarMsg(string limit, string minimum) => string.Format(ResourceManager.GetString(nameof(HorPlatesTooFarMsg), Culture), limit, minimum);
	}
}
