using System.Globalization;
using System.Resources;

namespace GALVENO.UI.StructModel.Libraries.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("GALVENO.UI.StructModel.Libraries.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string AlluvialGravel => ResourceManager.GetString(nameof(AlluvialGravel), Culture);

		public static string Bar => ResourceManager.GetString(nameof(Bar), Culture);

		public static string Bars => ResourceManager.GetString(nameof(Bars), Culture);

		public static string BarsUp15 => ResourceManager.GetString(nameof(BarsUp15), Culture);

		public static string BarsUpTo15 => ResourceManager.GetString(nameof(BarsUpTo15), Culture);

		public static string Basalt => ResourceManager.GetString(nameof(Basalt), Culture);

		public static string Bilinear => ResourceManager.GetString(nameof(Bilinear), Culture);

		public static string BilinerWithAnInclinedTopBranch => ResourceManager.GetString(nameof(BilinerWithAnInclinedTopBranch), Culture);

		public static string BilinerWithOutAnInclinedTopBranch => ResourceManager.GetString(nameof(BilinerWithOutAnInclinedTopBranch), Culture);

		public static string ByCodeWithAutomaticTemperature => ResourceManager.GetString(nameof(ByCodeWithAutomaticTemperature), Culture);

		public static string ByCodeWithFixedTemperature => ResourceManager.GetString(nameof(ByCodeWithFixedTemperature), Culture);

		public static string Calculated => ResourceManager.GetString(nameof(Calculated), Culture);

		public static string Class1 => ResourceManager.GetString(nameof(Class1), Culture);

		public static string Class2 => ResourceManager.GetString(nameof(Class2), Culture);

		public static string Class3 => ResourceManager.GetString(nameof(Class3), Culture);

		public static string ColdDrawn => ResourceManager.GetString(nameof(ColdDrawn), Culture);

		public static string ColdWorked => ResourceManager.GetString(nameof(ColdWorked), Culture);

		public static string CompactedStrand => ResourceManager.GetString(nameof(CompactedStrand), Culture);

		public static string Crosssection => ResourceManager.GetString(nameof(Crosssection), Culture);

		public static string CrushedLimestone => ResourceManager.GetString(nameof(CrushedLimestone), Culture);

		public static string CssNameMsg => ResourceManager.GetString(nameof(CssNameMsg), Culture);

		public static string DecoiledRods => ResourceManager.GetString(nameof(DecoiledRods), Culture);

		public static string FireBilinerWithAnInclinedTopBranch => ResourceManager.GetString(nameof(FireBilinerWithAnInclinedTopBranch), Culture);

		public static string FireBilinerWithOutAnInclinedTopBranch => ResourceManager.GetString(nameof(FireBilinerWithOutAnInclinedTopBranch), Culture);

		public static string HotRolled => ResourceManager.GetString(nameof(HotRolled), Culture);

		public static string HotRolledAndProcessed => ResourceManager.GetString(nameof(HotRolledAndProcessed), Culture);

		public static string Indented => ResourceManager.GetString(nameof(Indented), Culture);

		public static string IndentedWire => ResourceManager.GetString(nameof(IndentedWire), Culture);

		public static string LatticeGirders => ResourceManager.GetString(nameof(LatticeGirders), Culture);

		public static string Limestone => ResourceManager.GetString(nameof(Limestone), Culture);

		public static string LowRelaxation => ResourceManager.GetString(nameof(LowRelaxation), Culture);

		public static string McrCalc => ResourceManager.GetString(nameof(McrCalc), Culture);

		public static string Micaceous => ResourceManager.GetString(nameof(Micaceous), Culture);

		public static string No => ResourceManager.GetString(nameof(No), Culture);

		public static string Parabolic => ResourceManager.GetString(nameof(Parabolic), Culture);

		public static string Patented => ResourceManager.GetString(nameof(Patented), Culture);

		public static string Plain => ResourceManager.GetString(nameof(Plain), Culture);

		public static string PlainRoundBar => ResourceManager.GetString(nameof(PlainRoundBar), Culture);

		public static string PlainRoundWire => ResourceManager.GetString(nameof(PlainRoundWire), Culture);

		public static string Quartzite => ResourceManager.GetString(nameof(Quartzite), Culture);

		public static string Ribbed => ResourceManager.GetString(nameof(Ribbed), Culture);

		public static string RibbedBar => ResourceManager.GetString(nameof(RibbedBar), Culture);

		public static string Sandstone => ResourceManager.GetString(nameof(Sandstone), Culture);

		public static string Smooth => ResourceManager.GetString(nameof(Smooth), Culture);

		public static string Strand => ResourceManager.GetString(nameof(Strand), Culture);

		public static string StrandsWires => ResourceManager.GetString(nameof(StrandsWires), Culture);

		public static string StressRelieved => ResourceManager.GetString(nameof(StressRelieved), Culture);

		public static string UserinputMcr => ResourceManager.GetString(nameof(UserinputMcr), Culture);

		public static string Userinputfactor => ResourceManager.GetString(nameof(Userinputfactor), Culture);

		public static string Userinputlength => ResourceManager.GetString(nameof(Userinputlength), Culture);

		public static string Wire => ResourceManager.GetString(nameof(Wire), Culture);

		public static string WireFabrics => ResourceManager.GetString(nameof(WireFabrics), Culture);

		public static string Yes => ResourceManager.GetString(nameof(Yes), Culture);
	}
}
