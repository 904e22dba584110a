using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Strongly typed access to the ConnectionsResources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class ConnectionsResources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.ConnectionsResources", typeof(ConnectionsResources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CutIsOrientedToParallelToBeam => ResourceManager.GetString(nameof(CutIsOrientedToParallelToBeam), Culture);

		public static string ErrCutPlaneCrossesBothBeamEnds => ResourceManager.GetString(nameof(ErrCutPlaneCrossesBothBeamEnds), Culture);

		public static string ErrLocalModelIsNull => ResourceManager.GetString(nameof(ErrLocalModelIsNull), Culture);
	}
}
