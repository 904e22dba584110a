using System.Globalization;
using System.Resources;

namespace SyneLin.WsLibCssService.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.WsLibCssService.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Alignment => ResourceManager.GetString(nameof(Alignment), Culture);

		public static string Angle => ResourceManager.GetString(nameof(Angle), Culture);

		public static string BottomFlangeLeftWebWeld => ResourceManager.GetString(nameof(BottomFlangeLeftWebWeld), Culture);

		public static string BottomFlangeLeftWebWeldTT => ResourceManager.GetString(nameof(BottomFlangeLeftWebWeldTT), Culture);

		public static string BottomFlangeRightWebWeld => ResourceManager.GetString(nameof(BottomFlangeRightWebWeld), Culture);

		public static string BottomFlangeRightWebWeldTT => ResourceManager.GetString(nameof(BottomFlangeRightWebWeldTT), Culture);

		public static string BottomFlangeThickness => ResourceManager.GetString(nameof(BottomFlangeThickness), Culture);

		public static string BottomFlangeWebDistance => ResourceManager.GetString(nameof(BottomFlangeWebDistance), Culture);

		public static string BottomFlangeWidth => ResourceManager.GetString(nameof(BottomFlangeWidth), Culture);

		public static string Centerline => ResourceManager.GetString(nameof(Centerline), Culture);

		public static string CssMirrorY => ResourceManager.GetString(nameof(CssMirrorY), Culture);

		public static string CssMirrorZ => ResourceManager.GetString(nameof(CssMirrorZ), Culture);

		public static string Diameter => ResourceManager.GetString(nameof(Diameter), Culture);

		public static string DiscretisationAngle => ResourceManager.GetString(nameof(DiscretisationAngle), Culture);

		public static string EdgeWebPartHeight => ResourceManager.GetString(nameof(EdgeWebPartHeight), Culture);

		public static string FlangeTaper => ResourceManager.GetString(nameof(FlangeTaper), Culture);

		public static string FlangeThickness => ResourceManager.GetString(nameof(FlangeThickness), Culture);

		public static string FoldRadius => ResourceManager.GetString(nameof(FoldRadius), Culture);

		public static string General => ResourceManager.GetString(nameof(General), Culture);

		public static string Geometry => ResourceManager.GetString(nameof(Geometry), Culture);

		public static string Height => ResourceManager.GetString(nameof(Height), Culture);

		public static string HeightError => ResourceManager.GetString(nameof(HeightError), Culture);

		public static string HorizontalLegLength => ResourceManager.GetString(nameof(HorizontalLegLength), Culture);

		public static string InnerRadius => ResourceManager.GetString(nameof(InnerRadius), Culture);

		public static string Lip => ResourceManager.GetString(nameof(Lip), Culture);

		public static string Lip2 => ResourceManager.GetString(nameof(Lip2), Culture);

		public static string Lip2Angle => ResourceManager.GetString(nameof(Lip2Angle), Culture);

		public static string Material => ResourceManager.GetString(nameof(Material), Culture);

		public static string MaximumAllowable => ResourceManager.GetString(nameof(MaximumAllowable), Culture);

		public static string MidWebHeight => ResourceManager.GetString(nameof(MidWebHeight), Culture);

		public static string Overlap => ResourceManager.GetString(nameof(Overlap), Culture);

		public static string R => ResourceManager.GetString(nameof(R), Culture);

		public static string R1 => ResourceManager.GetString(nameof(R1), Culture);

		public static string Radius => ResourceManager.GetString(nameof(Radius), Culture);

		public static string SmallHeight => ResourceManager.GetString(nameof(SmallHeight), Culture);

		public static string SmallWidth => ResourceManager.GetString(nameof(SmallWidth), Culture);

		public static string Thickness => ResourceManager.GetString(nameof(Thickness), Culture);

		public static string TopFlangeLeftWebWeld => ResourceManager.GetString(nameof(TopFlangeLeftWebWeld), Culture);

		public static string TopFlangeLeftWebWeldTT => ResourceManager.GetString(nameof(TopFlangeLeftWebWeldTT), Culture);

		public static string TopFlangeRightWebWeld => ResourceManager.GetString(nameof(TopFlangeRightWebWeld), Culture);

		public static string TopFlangeRightWebWeldTT => ResourceManager.GetString(nameof(TopFlangeRightWebWeldTT), Culture);

		public static string TopFlangeThickness => ResourceManager.GetString(nameof(TopFlangeThickness), Culture);

		public static string TopFlangeWidth => ResourceManager.GetString(nameof(TopFlangeWidth), Culture);

		public static string ValueGreaterThan => ResourceManager.GetString(nameof(ValueGreaterThan), Culture);

		public static string VerticalLegLength => ResourceManager.GetString(nameof(VerticalLegLength), Culture);

		public static string Vertices => ResourceManager.GetString(nameof(Vertices), Culture);

		public static string WebFoldDeep => ResourceManager.GetString(nameof(WebFoldDeep), Culture);

		public static string WebThickness => ResourceManager.GetString(nameof(WebThickness), Culture);

		public static string Welds => ResourceManager.GetString(nameof(Welds), Culture);

		public static string Width => ResourceManager.GetString(nameof(Width), Culture);

		public static string BottomDeckThickness => ResourceManager.GetString(nameof(BottomDeckThickness), Culture);

		public static string Distance => ResourceManager.GetString(nameof(Distance), Culture);

		public static string LeftDeckThickness => ResourceManager.GetString(nameof(LeftDeckThickness), Culture);

		public static string RightDeckThickness => ResourceManager.GetString(nameof(RightDeckThickness), Culture);

		public static string ThicknessBottom => ResourceManager.GetString(nameof(ThicknessBottom), Culture);

		public static string ThicknessLeft => ResourceManager.GetString(nameof(ThicknessLeft), Culture);

		public static string ThicknessRight => ResourceManager.GetString(nameof(ThicknessRight), Culture);

		public static string ThicknessTop => ResourceManager.GetString(nameof(ThicknessTop), Culture);

		public static string WallThickness => ResourceManager.GetString(nameof(WallThickness), Culture);
	}
}
