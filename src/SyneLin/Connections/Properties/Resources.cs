using System.Globalization;
using System.Resources;

namespace SyneLin.Connections.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string BeamSegment => ResourceManager.GetString(nameof(BeamSegment), Culture);

		public static string CmdErr_NotIntersectedBeams => ResourceManager.GetString(nameof(CmdErr_NotIntersectedBeams), Culture);

		public static string CmdName_AddedMemberHeader => ResourceManager.GetString(nameof(CmdName_AddedMemberHeader), Culture);

		public static string CmdName_Solid => ResourceManager.GetString(nameof(CmdName_Solid), Culture);

		public static string CmdName_TonguePlateHeader => ResourceManager.GetString(nameof(CmdName_TonguePlateHeader), Culture);

		public static string Error_BeamsAreIdentical => ResourceManager.GetString(nameof(Error_BeamsAreIdentical), Culture);

		public static string Error_CuttingAngleTooSmall => ResourceManager.GetString(nameof(Error_CuttingAngleTooSmall), Culture);

		public static string Error_InternalError => ResourceManager.GetString(nameof(Error_InternalError), Culture);

		public static string Error_InvalidParameter => ResourceManager.GetString(nameof(Error_InvalidParameter), Culture);

		public static string Error_LinesAtOneLine => ResourceManager.GetString(nameof(Error_LinesAtOneLine), Culture);

		public static string Error_NoAdditionalPartFound => ResourceManager.GetString(nameof(Error_NoAdditionalPartFound), Culture);

		public static string Error_NoAttachedPartFound => ResourceManager.GetString(nameof(Error_NoAttachedPartFound), Culture);

		public static string Error_NoWeldedPlateFound => ResourceManager.GetString(nameof(Error_NoWeldedPlateFound), Culture);

		public static string Error_SideSameAsBeamOneSurface => ResourceManager.GetString(nameof(Error_SideSameAsBeamOneSurface), Culture);

		public static string OperationInternalError => ResourceManager.GetString(nameof(OperationInternalError), Culture);

		public static string ParamErrAllBewel => ResourceManager.GetString(nameof(ParamErrAllBewel), Culture);

		public static string ParamErrLoadEquilibrium => ResourceManager.GetString(nameof(ParamErrLoadEquilibrium), Culture);

		public static string ParamErrMx => ResourceManager.GetString(nameof(ParamErrMx), Culture);

		public static string ParamErrOneLC => ResourceManager.GetString(nameof(ParamErrOneLC), Culture);

		public static string ParamErrTwoLoadItem => ResourceManager.GetString(nameof(ParamErrTwoLoadItem), Culture);

		public static string Plate => ResourceManager.GetString(nameof(Plate), Culture);

		public static string PreDesign_UknownParam => ResourceManager.GetString(nameof(PreDesign_UknownParam), Culture);

		public static string StiffenerIsTooSmall => ResourceManager.GetString(nameof(StiffenerIsTooSmall), Culture);

		public static string Warning_PartNumberConfusion => ResourceManager.GetString(nameof(Warning_PartNumberConfusion), Culture);
	}
}
