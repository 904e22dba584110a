using System.Globalization;
using System.Resources;

namespace CI.Resources
{
	/// <summary>
	/// Strongly typed access to the CommonRes resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class CommonRes
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("CI.Resources.CommonRes", typeof(CommonRes).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string ContextMenu_AddGeneralRebar => ResourceManager.GetString(nameof(ContextMenu_AddGeneralRebar), Culture);

		public static string ContextMenu_CheckSection => ResourceManager.GetString(nameof(ContextMenu_CheckSection), Culture);

		public static string ContextMenu_MemberSettings => ResourceManager.GetString(nameof(ContextMenu_MemberSettings), Culture);

		public static string ContextMenu_OpenDesignMember => ResourceManager.GetString(nameof(ContextMenu_OpenDesignMember), Culture);

		public static string ContextMenu_RunAnalysis => ResourceManager.GetString(nameof(ContextMenu_RunAnalysis), Culture);

		public static string ContextMenu_ShowResults => ResourceManager.GetString(nameof(ContextMenu_ShowResults), Culture);
	}
}
