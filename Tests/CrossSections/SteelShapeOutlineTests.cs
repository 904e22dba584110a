using System.Collections.Generic;
using System.Reflection;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.GcssModeler;
using SyneLin.Service.Steel.Calculations.EN1993_1_1;
using SyneLin.WsLibCssService.Gcss.Service;
using Xunit;

namespace Tests.CrossSections
{
	public class SteelShapeOutlineTests
	{
		// the factory's per-shape builders are private (its dispatcher is not built yet)
		private static List<StressPointDataItem> Fibres(object shape)
		{
			MethodInfo m = typeof(GcssFibresFactory).GetMethod("CreateFibresForSimpleShape",
				BindingFlags.NonPublic | BindingFlags.Static, null, new[] { shape.GetType(), typeof(int) }, null);
			return (List<StressPointDataItem>)m.Invoke(null, new[] { shape, (object)1 });
		}

		// a rolled I 0.3 high, 0.2 wide, flanges 0.02, web 0.01, root fillets 0.015: its eleven stress
		// points read outline segments up to [18]; they lie symmetric about both axes: the top corners
		// (-0.1, 0.15) and (0.1, 0.15), the web's straight ends (0, +-0.115), the flange points just
		// inside the top and bottom edges where the root fillets start (x = +-(0.005 + 0.015)), the centre
		[Fact]
		public void RolledIStressPointsLieSymmetricOnItsOutline()
		{
			var p = Fibres(new CssSteelShapeIrec { Height = 0.3, Width = 0.2, FlangeThickness = 0.02, WebThickness = 0.01, Arc = 0.015 });

			Assert.Equal(11, p.Count);
			Assert.Equal(-0.1, p[0].X, 9); Assert.Equal(0.15, p[0].Y, 9);
			Assert.Equal(0.1, p[1].X, 9); Assert.Equal(0.15, p[1].Y, 9);
			Assert.Equal(0.0, p[4].X, 9); Assert.Equal(0.115, p[4].Y, 9);
			Assert.Equal(-0.115, p[5].Y, 9);
			Assert.Equal(-0.02, p[6].X, 9); Assert.Equal(0.1495, p[6].Y, 9);
			Assert.Equal(0.02, p[7].X, 9);
			Assert.Equal(-0.02, p[8].X, 9); Assert.Equal(-0.1495, p[8].Y, 9);
			Assert.Equal(0.0, p[10].X, 9); Assert.Equal(0.0, p[10].Y, 9);
		}

		// a channel 0.2 deep, 0.08 wide, flanges 0.012, web 0.008, root fillets 0.01: its stress points
		// read outline segments up to [10]: four corners, then three points on the web's centre line
		// (x = -0.04 + 0.004) at the web's straight ends (+-(0.1 - 0.012 - 0.01)) and between them
		[Fact]
		public void ChannelStressPointsAreItsCornersAndItsWebCentreLine()
		{
			var p = Fibres(new CssSteelChannel { Depth = 0.2, Width = 0.08, Tf = 0.012, Tw = 0.008, Rw = 0.01 });

			Assert.Equal(7, p.Count);
			Assert.Equal(-0.04, p[0].X, 9); Assert.Equal(-0.1, p[0].Y, 9);
			Assert.Equal(0.04, p[1].X, 9); Assert.Equal(-0.1, p[1].Y, 9);
			Assert.Equal(0.04, p[2].X, 9); Assert.Equal(0.1, p[2].Y, 9);
			Assert.Equal(-0.04, p[3].X, 9); Assert.Equal(0.1, p[3].Y, 9);
			Assert.Equal(-0.036, p[4].X, 9); Assert.Equal(0.078, p[4].Y, 9);
			Assert.Equal(-0.078, p[5].Y, 9);
			Assert.Equal(0.0, p[6].Y, 9);
		}

		// an angle is classified from points the classifier reads at outline segments up to [7]; an
		// L 100x100x10 with a root fillet of 12 mm in compression has legs of c/t = (100 - 10 - 12) / 10
		// = 7.8 <= 9 (EN 1993-1-1 Table 5.2, outstand, S235)
		[Fact]
		public void AngleInCompressionIsClassifiedFromItsOutline()
		{
			var css = new CrossSection(1, "L");
			css.Components.Items.Add(new CssComponent(new CssSteelAngle { Depth = 0.1, Width = 0.1, Thickness = 0.01, Rw = 0.012 }, null));
			var classifier = new ProfAngleClassEN1993();

			classifier.Initialization(new InternalForce(-100e3, 0, 0, 0, 0, 0), css, 235e6, false);

			Assert.Equal(7.8, classifier.GetProfileClassificationCalculationData()[0].Ratio, 9);
		}
	}
}
