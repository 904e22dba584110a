/*
 * Draws dimension lines for three kinds of two-part composite beam cross-section, with one
 * overload per shape type. Each overload rotates both parts by the setup's LcsRotation and merges
 * their outline bounds into one box. It then either passes the work to the outline or bounding-box
 * presenters, or builds its own dimension chains from the shape's parameters. When it builds its
 * own chains, horizontal chains go into one child scene and vertical chains into a second one.
 * Both child scenes are inserted into the caller's scene as blocks with scale 1, no rotation and
 * the default origin.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Presentation2D
{
	public partial class DimensionPresenter
	{
		/// <summary>
		/// Dimensions a section whose top flange can have unequal parts on each side (Btfl, Btfr),
		/// with a bottom flange of width Bbf centred under the web.
		/// </summary>
		private static void PresentCompositeRegionsDim(CompositeBeamShapeChamfAssym regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
		{
			var cssTf1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			var cssTf2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

			var bd1 = cssTf1.Outline.Bounds;
			var bd2 = cssTf2.Outline.Bounds;
			// Bottom takes the larger value and Top the smaller, so these four values cover the
			// union of both parts' rectangles.
			var bottom = System.Math.Max(bd1.Bottom, bd2.Bottom);
			var top = System.Math.Min(bd1.Top, bd2.Top);
			var left = System.Math.Min(bd1.Left, bd2.Left);
			var right = System.Math.Max(bd1.Right, bd2.Right);
			// The offset given to every helper call below is the larger of the summed part heights
			// and the second part's width. For example, heights 300 and 100 with a width of 200
			// give 400.
			var yoff = System.Math.Max(bd1.Height + bd2.Height, bd2.Width);

			var sceneCss1 = new Scene2D { LayerName = "Dimension lines" };
			var sceneCss2 = new Scene2D { LayerName = "Dimension lines" };

			// If any part has zero width or height, the outline presenter is used whatever
			// DimLineType asks for.
			if (bd1.Width.IsZero() || bd1.Height.IsZero() || bd2.Width.IsZero() || bd2.Height.IsZero() ||
				dimensionPresenterSetup.DimLineType == CssDimLineType.Outline)
			{
				PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundBox)
			{
				PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else
			{
				// X keys are measured from the shape's left edge. A key is added only if no
				// existing key is IsEqual to it, so edges that coincide never make zero-length
				// segments. For example, L = 0 matches the initial 0 and is skipped.
				var keyX = new List<double> { 0 };
				if (!keyX.Any(x => x.IsEqual(regions.L)))
					keyX.Add(regions.L);
				if (!keyX.Any(x => x.IsEqual(regions.L + regions.Btf)))
					keyX.Add(regions.L + regions.Btf);
				if (!keyX.Any(x => x.IsEqual(regions.L + regions.Btf + regions.R)))
					keyX.Add(regions.L + regions.Btf + regions.R);
				// The bottom flange edges are Bbf/2 either side of the web centre, which lies at L
				// + Btfl + Bwh + Bw/2.
				if (!keyX.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2 - regions.Bbf / 2)))
					keyX.Add(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2 - regions.Bbf / 2);
				if (!keyX.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2 + regions.Bbf / 2)))
					keyX.Add(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2 + regions.Bbf / 2);

				// The keys 0 and H are always present. Each later key is added only if it differs
				// from every key already in the list.
				var keyY = new List<double> { 0, regions.H };
				if (!keyY.Any(y => y.IsEqual(regions.H2)))
					keyY.Add(regions.H2);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf)))
					keyY.Add(regions.Hbf);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh)))
					keyY.Add(regions.Hbf + regions.Hbfh);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf)))
					keyY.Add(regions.H2 - regions.Htf);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh)))
					keyY.Add(regions.H2 - regions.Htf - regions.Htfh);

				var xOff = left;
				// The array is sized from keyX.Count, so every addition to keyX must happen before
				// this line or the loop overruns it.
				var cssPts = new Point[2][];
				cssPts[0] = new Point[keyX.Count];
				var count = 0;
				foreach (var x in keyX.OrderBy(x => x))
				{
					cssPts[0][count++] = new Point(x + xOff, top);
				}
				// The second level spans the full combined width at the top edge.
				cssPts[1] = new [] { new Point(left, top), new Point(right, top) };

				// The first sorted point is the chain's start. With ascending order this is the
				// leftmost key.
				DimensionPresenterHelpers.AddDimMultiLevel(cssPts, cssPts[0][0], 0, sceneCss1, dimensionPresenterSetup, comp, yoff);

				// This level sits at H2 - Htf - Htfh below the top, where the flange and haunch
				// meet the web.
				var yOffDim = regions.H2 - regions.Htf - regions.Htfh + top;
				var xBeg = regions.L + left;
				// keyX is reused for the flange-haunch-web-haunch-flange chain, and these values
				// already include left + L.
				keyX = new List<double> { xBeg };
				if (!keyX.Any(x => x.IsEqual(xBeg + regions.Btfl)))
					keyX.Add(xBeg + regions.Btfl);
				if (!keyX.Any(x => x.IsEqual(xBeg + regions.Btfl + regions.Bwh)))
					keyX.Add(xBeg + regions.Btfl + regions.Bwh);
				if (!keyX.Any(x => x.IsEqual(xBeg + regions.Btfl + regions.Bwh + regions.Bw)))
					keyX.Add(xBeg + regions.Btfl + regions.Bwh + regions.Bw);
				if (!keyX.Any(x => x.IsEqual(xBeg + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh)))
					keyX.Add(xBeg + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh);
				if (!keyX.Any(x => x.IsEqual(xBeg + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr)))
					keyX.Add(xBeg + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr);
				var cssPtsDim = new Point[2][];
				cssPtsDim[0] = new Point[keyX.Count];
				count = 0;
				foreach (var x in keyX.OrderBy(x => x))
				{
					cssPtsDim[0][count++] = new Point(x, yOffDim);
				}
				// The second level measures from each side to x = 0.
				cssPtsDim[1] = new [] { new Point(left, yOffDim), new Point(0, yOffDim), new Point(right, yOffDim) };

				DimensionPresenterHelpers.AddDimMultiLevel(sceneCss1, cssPtsDim, cssPtsDim[0][0], 0, dimensionPresenterSetup, yoff);

				var cssPtsDimV = new Point[2][];
				cssPtsDimV[0] = new Point[keyY.Count];
				count = 0;
				// Descending order makes the chain start at the largest y. Each key is shifted by
				// top into drawing coordinates.
				foreach (var y in keyY.OrderByDescending(y => y))
				{
					cssPtsDimV[0][count++] = new Point(left, y + top);
				}
				cssPtsDimV[1] = new [] { new Point(left, bottom), new Point(left, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(cssPtsDimV, cssPtsDimV[0][0], 270, sceneCss2, dimensionPresenterSetup, comp, yoff);

				// This dimension gives the distances from y = 0 to the top and the bottom edges.
				DimensionPresenterHelpers.AddDimVert(new [] { new Point(0, top), new Point(0, 0), new Point(0, bottom) }, false, sceneCss2, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);
			}

			// Both child scenes are inserted whichever branch filled them.
			sceneCss.AddBlockInsert(sceneCss1, 1.0f, 0.0f, new Point(), "", null, "");
			sceneCss.AddBlockInsert(sceneCss2, 1.0f, 0.0f, new Point(), "", null, "");
		}

		/// <summary>
		/// Dimensions a section that is symmetric about the top flange's centre line. It has
		/// flanges Btf and Bbf, a web Bw, and overhangs L and R outside Btf.
		/// </summary>
		private static void PresentCompositeRegionsDim(CompositeBeamShapeIgen regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
		{
			var cssTf1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			var cssTf2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

			var bd1 = cssTf1.Outline.Bounds;
			var bd2 = cssTf2.Outline.Bounds;
			var bottom = System.Math.Max(bd1.Bottom, bd2.Bottom);
			var top = System.Math.Min(bd1.Top, bd2.Top);
			var left = System.Math.Min(bd1.Left, bd2.Left);
			var right = System.Math.Max(bd1.Right, bd2.Right);
			var yoff = System.Math.Max(bd1.Height + bd2.Height, bd2.Width);

			var sceneCss1 = new Scene2D { LayerName = "Dimension lines" };
			var sceneCss2 = new Scene2D { LayerName = "Dimension lines" };

			if (bd1.Width.IsZero() || bd1.Height.IsZero() || bd2.Width.IsZero() || bd2.Height.IsZero() ||
				dimensionPresenterSetup.DimLineType == CssDimLineType.Outline)
			{
				PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundBox)
			{
				PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else
			{
				// X keys are measured from the flange centre line, so the two end keys include the
				// overhangs.
				var keyX = new List<double> { -regions.Btf / 2 - regions.L, regions.Btf / 2 + regions.R };
				// Each Btf edge is tested for a duplicate on its own. For Bbf and Bw only the
				// positive half is tested, and the mirrored pair is then added or skipped
				// together.
				if (!keyX.Any(x => x.IsEqual(-regions.Btf / 2)))
					keyX.Add(-regions.Btf / 2);
				if (!keyX.Any(x => x.IsEqual(regions.Btf / 2)))
					keyX.Add(regions.Btf / 2);
				if (!keyX.Any(x => x.IsEqual(regions.Bbf / 2)))
				{
					keyX.Add(-regions.Bbf / 2);
					keyX.Add(regions.Bbf / 2);
				}
				if (!keyX.Any(x => x.IsEqual(regions.Bw / 2)))
				{
					keyX.Add(-regions.Bw / 2);
					keyX.Add(regions.Bw / 2);
				}
				var keyY = new List<double> { 0, regions.H };
				if (!keyY.Any(y => y.IsEqual(regions.H2)))
					keyY.Add(regions.H2);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf)))
					keyY.Add(regions.Hbf);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh)))
					keyY.Add(regions.Hbf + regions.Hbfh);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf)))
					keyY.Add(regions.H2 - regions.Htf);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh)))
					keyY.Add(regions.H2 - regions.Htf - regions.Htfh);

				// This shifts the centred keys so that the leftmost one, -Btf/2 - L, lands on
				// left. For example, L = 10 and Btf = 200 give xOff = left + 110.
				var xOff = left + regions.L + regions.Btf / 2;
				var cssPts = new Point[2][];
				cssPts[0] = new Point[keyX.Count];
				var count = 0;
				foreach (var x in keyX.OrderBy(x => x))
				{
					cssPts[0][count++] = new Point(x + xOff, top);
				}
				cssPts[1] = new [] { new Point(left, top), new Point(right, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(cssPts, cssPts[0][0], 0, sceneCss1, dimensionPresenterSetup, comp, yoff);
				// A zero xOff means the centre line lies on x = 0. In that case no dimension to
				// the origin is drawn.
				if (!xOff.IsZero(1e-6))
					DimensionPresenterHelpers.AddDimH(new [] { new Point(left, 0), new Point(0, 0), new Point(right, 0) }, false, sceneCss1, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);

				var cssPtsDimV = new Point[2][];
				cssPtsDimV[0] = new Point[keyY.Count];
				count = 0;
				foreach (var y in keyY.OrderByDescending(y => y))
				{
					cssPtsDimV[0][count++] = new Point(left, y + top);
				}
				cssPtsDimV[1] = new [] { new Point(left, bottom), new Point(left, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(cssPtsDimV, cssPtsDimV[0][0], 270, sceneCss2, dimensionPresenterSetup, comp, yoff);

				DimensionPresenterHelpers.AddDimVert(new [] { new Point(0, top), new Point(0, 0), new Point(0, bottom) }, false, sceneCss2, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);
			}

			sceneCss.AddBlockInsert(sceneCss1, 1.0f, 0.0f, new Point(), "", null, "");
			sceneCss.AddBlockInsert(sceneCss2, 1.0f, 0.0f, new Point(), "", null, "");
		}

		/// <summary>
		/// Works like the symmetric overload, but adds a web-haunch chain and, when present, a top
		/// width Bn over a height Hn above H2.
		/// </summary>
		private static void PresentCompositeRegionsDim(CompositeBeamShapeIT regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
		{
			var cssTf1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			var cssTf2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

			var bd1 = cssTf1.Outline.Bounds;
			var bd2 = cssTf2.Outline.Bounds;
			var bottom = System.Math.Max(bd1.Bottom, bd2.Bottom);
			var top = System.Math.Min(bd1.Top, bd2.Top);
			var left = System.Math.Min(bd1.Left, bd2.Left);
			var right = System.Math.Max(bd1.Right, bd2.Right);
			var yoff = System.Math.Max(bd1.Height + bd2.Height, bd2.Width);

			var sceneCss1 = new Scene2D { LayerName = "Dimension lines" };
			var sceneCss2 = new Scene2D { LayerName = "Dimension lines" };

			if (bd1.Width.IsZero() || bd1.Height.IsZero() || bd2.Width.IsZero() || bd2.Height.IsZero() ||
				dimensionPresenterSetup.DimLineType == CssDimLineType.Outline)
			{
				PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.BoundBox)
			{
				PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneCss1, sceneCss2, yoff);
			}
			else
			{
				var keyX = new List<double> { -regions.Btf / 2 - regions.L, regions.Btf / 2 + regions.R };
				if (!keyX.Any(x => x.IsEqual(-regions.Btf / 2)))
					keyX.Add(-regions.Btf / 2);
				if (!keyX.Any(x => x.IsEqual(regions.Btf / 2)))
					keyX.Add(regions.Btf / 2);
				if (!keyX.Any(x => x.IsEqual(regions.Bbf / 2)))
				{
					keyX.Add(-regions.Bbf / 2);
					keyX.Add(regions.Bbf / 2);
				}
				var keyY = new List<double> { 0, regions.H };
				if (!keyY.Any(y => y.IsEqual(regions.H2)))
					keyY.Add(regions.H2);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf)))
					keyY.Add(regions.Hbf);
				if (!keyY.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh)))
					keyY.Add(regions.Hbf + regions.Hbfh);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf)))
					keyY.Add(regions.H2 - regions.Htf);
				if (!keyY.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh)))
					keyY.Add(regions.H2 - regions.Htf - regions.Htfh);
				// The extra key H2 + Hn marks the top of the Hn part.
				if (!keyY.Any(y => y.IsEqual(regions.H2 + regions.Hn)))
					keyY.Add(regions.H2 + regions.Hn);

				var xOff = left + regions.L + regions.Btf / 2;
				var cssPts = new Point[2][];
				cssPts[0] = new Point[keyX.Count];
				var count = 0;
				foreach (var x in keyX.OrderBy(x => x))
				{
					cssPts[0][count++] = new Point(x + xOff, top);
				}
				cssPts[1] = new [] { new Point(left, top), new Point(right, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(cssPts, cssPts[0][0], 0, sceneCss1, dimensionPresenterSetup, comp, yoff);

				// The web chain spans Bwh, Bw, Bwh around the centre line, at the level where the
				// top flange and haunch end.
				var yOffDim = regions.H2 - regions.Htf - regions.Htfh + top;
				var xd1 = -regions.Bw / 2 - regions.Bwh + xOff;
				var xd2 = -regions.Bw / 2 + xOff;
				var xd3 = regions.Bw / 2 + xOff;
				var xd4 = regions.Bw / 2 + regions.Bwh + xOff;
				var cssPtsDim1 = new [] { new Point(xd1, yOffDim), new Point(xd2, yOffDim), new Point(xd3, yOffDim), new Point(xd4, yOffDim) };
				// If the centre line is away from x = 0, a second level measures from each side to
				// the origin. Otherwise only the web chain is drawn.
				if (!xOff.IsZero(1e-6))
				{
					var cssPtsDim2 = new [] {  new Point(left, yOffDim), new Point(0, yOffDim), new Point(right, yOffDim) };
					var cssPtsDim = new [] { cssPtsDim1, cssPtsDim2 };
					DimensionPresenterHelpers.AddDimMultiLevel(sceneCss1, cssPtsDim, cssPtsDim[0][0], 0, dimensionPresenterSetup, yoff);
				}
				else
				{
					DimensionPresenterHelpers.AddDimH(cssPtsDim1, false, sceneCss1, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);
				}

				// The Bn width is dimensioned only when Hn is positive and Bn differs from the web
				// width.
				if (regions.Hn.IsGreater(0) && !regions.Bn.IsEqual(regions.Bw))
				{
					yOffDim = regions.H2 + top;
					// The Bn width is centred on the shifted centre line at the level H2 below the
					// top.
					cssPtsDim1 = new [] { new Point(-regions.Bn / 2 + xOff, yOffDim), new Point(regions.Bn / 2 + xOff, yOffDim) };
					DimensionPresenterHelpers.AddDimH(cssPtsDim1, false, sceneCss1, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);
				}

				var cssPtsDimV = new Point[2][];
				cssPtsDimV[0] = new Point[keyY.Count];
				count = 0;
				foreach (var y in keyY.OrderByDescending(y => y))
				{
					cssPtsDimV[0][count++] = new Point(left, y + top);
				}
				cssPtsDimV[1] = new [] { new Point(left, bottom), new Point(left, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(cssPtsDimV, cssPtsDimV[0][0], 270, sceneCss2, dimensionPresenterSetup, comp, yoff);

				DimensionPresenterHelpers.AddDimVert(new [] { new Point(0, top), new Point(0, 0), new Point(0, bottom) }, false, sceneCss2, dimensionPresenterSetup, Scene2D.DimCollectionType.BoundBox, comp, yoff);
			}

			sceneCss.AddBlockInsert(sceneCss1, 1.0f, 0.0f, new Point(), "", null, "");
			sceneCss.AddBlockInsert(sceneCss2, 1.0f, 0.0f, new Point(), "", null, "");
		}
	}
}
