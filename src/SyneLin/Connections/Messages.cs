using System.Globalization;
using System.Resources;

namespace SyneLin.Connections
{
	/// <summary>
	/// Strongly typed access to the Messages resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Messages
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.Connections.Messages", typeof(Messages).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string ArgumentMustBeOfType => ResourceManager.GetString(nameof(ArgumentMustBeOfType), Culture);

		public static string AutomaticGenerated => ResourceManager.GetString(nameof(AutomaticGenerated), Culture);

		public static string CannotCutATensionWithATensionMemberInsecondIterationOfFrameAnalysis => ResourceManager.GetString(nameof(CannotCutATensionWithATensionMemberInsecondIterationOfFrameAnalysis), Culture);

		public static string CutBeamByBeamNotAllParametersWereSetted => ResourceManager.GetString(nameof(CutBeamByBeamNotAllParametersWereSetted), Culture);

		public static string CuttingAngleIsZero => ResourceManager.GetString(nameof(CuttingAngleIsZero), Culture);

		public static string CuttingPlaneIsParallelWithTheMember => ResourceManager.GetString(nameof(CuttingPlaneIsParallelWithTheMember), Culture);

		public static string MitreFunctionalityIsNotAvailableForSolidGeometry => ResourceManager.GetString(nameof(MitreFunctionalityIsNotAvailableForSolidGeometry), Culture);

		public static string PlateWeldClash_DebuggerDisplay_Format => ResourceManager.GetString(nameof(PlateWeldClash_DebuggerDisplay_Format), Culture);

		public static string PlateWeldClash_DebuggerDisplay_FormatPlatesClash => ResourceManager.GetString(nameof(PlateWeldClash_DebuggerDisplay_FormatPlatesClash), Culture);

		public static string PlateWeldClash_DebuggerDisplay_FormatWeldClash => ResourceManager.GetString(nameof(PlateWeldClash_DebuggerDisplay_FormatWeldClash), Culture);

		public static string PlateWeldClash_PlateWeld_AssemblyLabelSuffix => ResourceManager.GetString(nameof(PlateWeldClash_PlateWeld_AssemblyLabelSuffix), Culture);

		public static string PlateWeldClash_PlateWeld_PlateLabelSuffix => ResourceManager.GetString(nameof(PlateWeldClash_PlateWeld_PlateLabelSuffix), Culture);
	}
}
