/*
 * Builds the default dimension lines for several fixed-shape beam cross-sections and adds them to
 * a 2D scene. Each overload first checks the setup's line type and, for anything other than
 * Default, hands the region to the Region2D overload. Otherwise it reads coordinates from fixed
 * outline and opening segment indices and projects them onto one bounding edge or the leftmost X.
 * It groups these points into levels of point chains, and the last level of each group holds only
 * the overall extent. The longest overall extent becomes one shared offset, passed with each group
 * and a fixed angle to DimensionPresenterHelpers.AddDimMultiLevel.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Presentation2D
{
    public partial class DimensionPresenter
    {		
		private static void PresentRegionDim(BeamShapeIHaunchChamfer region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// default dim 
			if (dimensionPresenterSetup.DimLineType != CrossSection.CssDimLineType.Default)
			{
				// The cast gives the argument the static type Region2D, so overload resolution
				// picks the Region2D overload instead of calling this one again.
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double x;
			// Every bottom point shares this Y, so only the X of each picked vertex matters; the
			// chain measures horizontal distances projected onto the lowest edge of the bounds.
			var y = region.Outline.Bounds.Bottom;

			var dim1 = new Point[2][];
			dim1[0] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point((region.Outline.Segments[1]).EndPoint.X, y), // end pt of first horz
				new Point((region.Outline.Segments[2]).EndPoint.X, y), // end pt of first vert
                new Point((region.Outline.Segments[9]).EndPoint.X, y), // end pt of second vert
                new Point((region.Outline.Segments[10]).EndPoint.X, y), // end pt of second horz
                new Point((region.Outline.Segments[region.Outline.Segments.Count() - 2]).EndPoint.X, y) // end pt of first horz
            };

			// Keeps only the first and last points of the detailed chain, so the second level is
			// the overall bottom width.
			dim1[1] = new[]
			{
				dim1[0][0],
				dim1[0][5]
			};

			// The same y variable now holds the top edge, and the top chain takes the X values of
			// the ends of segments 4, 3, 8 and 7.
			y = region.Outline.Bounds.Top;
			var dim2 = new Point[2][];
			dim2[0] = new[]
			{
				new Point(region.Outline.Segments[4].EndPoint.X, y),
				new Point(region.Outline.Segments[3].EndPoint.X, y), // end pt of first horz
                new Point(region.Outline.Segments[8].EndPoint.X, y), // end pt of second horz
                new Point(region.Outline.Segments[7].EndPoint.X, y) // end pt of second vert
            };
			// Overall top width, from the first to the last point of the detailed top chain.
			dim2[1] = new[]
			{
				dim2[0][0],
				dim2[0][3]
			};

			var dim3 = new Point[3][];			

			// x is the leftmost vertex: the minimum of the start point X and every segment end X.
			// Example: start X -100 and smallest end X -120 give x = -120. OrderBy(...).First()
			// throws on an empty segment collection.
			x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s=>s.EndPoint.X).First().EndPoint.X);
			// The first left level splits the height at Y = 0. Example: Y values 250, 0 and -250
			// give two parts of 250 each.
			dim3[0] = new[]
			{
				new Point(x, region.Outline.Segments[5].EndPoint.Y),
				new Point(x, 0),
				new Point(x, region.Outline.StartPoint.Y)
			};

			// Detailed vertical chain from the end of segment 5 through the ends of segments 4 to
			// 1 to the start point.
			dim3[1] = new[] {
				new Point(x, region.Outline.Segments[5].EndPoint.Y),
				new Point(x, region.Outline.Segments[4].EndPoint.Y),
				new Point(x, region.Outline.Segments[3].EndPoint.Y), // left end pt of first horz
                new Point(x, region.Outline.Segments[2].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[1].EndPoint.Y), // second vert end pt
                new Point(x, region.Outline.StartPoint.Y), // end pt of second horz
			};

			// Overall height, from the same two ends as the axis-split level.
			dim3[2] = new Point[]
			{
				dim3[0][0],
				dim3[0][2]
			};

			// The offset is the largest overall extent. Example: bottom width 300, top width 200
			// and height 500 give 500. The same value goes to all three calls.
			var offsetDist = Math.Max(Extension.Distance(dim1[1][0], dim1[1][1]), Extension.Distance(dim2[1][0], dim2[1][1]));
			offsetDist = Math.Max(offsetDist, Extension.Distance(dim3[2][0], dim3[2][1]));

			// Each call gets the first point of its first level as reference and an angle: 180 for
			// the bottom group, 0 for the top and 270 for the left.
			DimensionPresenterHelpers.AddDimMultiLevel(dim1, dim1[0][0], 180, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim2, dim2[0][0], 0, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim3, dim3[0][0], 270, scene, dimensionPresenterSetup, comp, offsetDist);
		}

		/// <summary>
		/// Dimensions the asymmetric variant. Unlike the symmetric overload, the bottom and top
		/// groups get an extra first level split at X = 0, so the parts left and right of the axis
		/// are measured separately. Example: X values -150, 0 and 100 give 150 and 100.
		/// </summary>
		private static void PresentRegionDim(BeamShapeIHaunchChamferAssym region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// default dim 
			if (dimensionPresenterSetup.DimLineType != CrossSection.CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double x;
			var y = region.Outline.Bounds.Bottom;

			// Three levels here, so the overall bottom width sits at dim1[2], and the offset below
			// reads index 2.
			var dim1 = new Point[3][];
			dim1[0] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point(0, y),
                new Point((region.Outline.Segments[region.Outline.Segments.Count() - 2]).EndPoint.X, y) // end pt of first horz
            };

			dim1[1] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point((region.Outline.Segments[1]).EndPoint.X, y), // end pt of first horz
				new Point((region.Outline.Segments[2]).EndPoint.X, y), // end pt of first vert
                new Point((region.Outline.Segments[9]).EndPoint.X, y), // end pt of second vert
                new Point((region.Outline.Segments[10]).EndPoint.X, y), // end pt of second horz
                new Point((region.Outline.Segments[region.Outline.Segments.Count() - 2]).EndPoint.X, y) // end pt of first horz
            };

			dim1[2] = new[]
			{
				dim1[0][0],
				dim1[0][2]
			};

			y = region.Outline.Bounds.Top;
			var dim2 = new Point[3][];
			// Axis-split top level, from the end of segment 4 through X = 0 to the end of segment
			// 7.
			dim2[0] = new[]
			{
				new Point(region.Outline.Segments[4].EndPoint.X, y),
				new Point(0, y),
                new Point(region.Outline.Segments[7].EndPoint.X, y) // end pt of second vert
            };
			dim2[1] = new[]
			{
				new Point(region.Outline.Segments[4].EndPoint.X, y),
				new Point(region.Outline.Segments[3].EndPoint.X, y), // end pt of first horz
                new Point(region.Outline.Segments[8].EndPoint.X, y), // end pt of second horz
                new Point(region.Outline.Segments[7].EndPoint.X, y) // end pt of second vert
            };

			// Overall top width from the two outer points of the axis-split level.
			dim2[2] = new[]
			{
				dim2[0][0],
				dim2[0][2]
			};

			var dim3 = new Point[3][];			

			x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s=>s.EndPoint.X).First().EndPoint.X);
			dim3[0] = new[]
			{
				new Point(x, region.Outline.Segments[5].EndPoint.Y),
				new Point(x, 0),
				new Point(x, region.Outline.StartPoint.Y)
			};

			dim3[1] = new[] {
				new Point(x, region.Outline.Segments[5].EndPoint.Y),
				new Point(x, region.Outline.Segments[4].EndPoint.Y),
				new Point(x, region.Outline.Segments[3].EndPoint.Y), // left end pt of first horz
                new Point(x, region.Outline.Segments[2].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[1].EndPoint.Y), // second vert end pt
                new Point(x, region.Outline.StartPoint.Y), // end pt of second horz
			};

			dim3[2] = new Point[]
			{
				dim3[0][0],
				dim3[0][2]
			};

			// Both horizontal overall levels are at index 2 in this overload, unlike the symmetric
			// one, where they sit at index 1.
			var offsetDist = Math.Max(Extension.Distance(dim1[2][0], dim1[2][1]), Extension.Distance(dim2[2][0], dim2[2][1]));
			offsetDist = Math.Max(offsetDist, Extension.Distance(dim3[2][0], dim3[2][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(dim1, dim1[0][0], 180, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim2, dim2[0][0], 0, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim3, dim3[0][0], 270, scene, dimensionPresenterSetup, comp, offsetDist);
		}

		/// <summary>
		/// Dimensions the box shape. It reads Openings[0] as well as the outline, so the region
		/// must have at least one opening. The outline must have at least 11 segments.
		/// </summary>
		private static void PresentRegionDim(BeamShapeBox region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// default dim 
			if (dimensionPresenterSetup.DimLineType != CrossSection.CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double x;
			var y = region.Outline.Bounds.Bottom;

			var dim1 = new Point[3][];
			// Axis-split bottom level, running from the end of segment 8 through X = 0 to the end
			// of segment 3.
			dim1[0] = new[]
			{
				new Point(region.Outline.Segments[8].EndPoint.X, y), // second vert ch end pt
				new Point(0, y),
				new Point((region.Outline.Segments[3]).EndPoint.X, y)
			};

			// The detailed bottom chain takes in two opening vertices, so the bottom walls and the
			// opening are measured in one chain.
			dim1[1] = new[]
			{
				new Point(region.Outline.Segments[8].EndPoint.X, y), // second vert ch end pt
				new Point(region.Outline.Segments[7].EndPoint.X, y),
				new Point(region.Openings[0].Segments[2].EndPoint.X, y), // second vert end pt
				new Point(region.Openings[0].Segments[1].EndPoint.X, y), // first vert end pt
                new Point((region.Outline.Segments[4]).EndPoint.X, y),
				new Point((region.Outline.Segments[3]).EndPoint.X, y)
			};

			dim1[2] = new[]
			{
				dim1[0][0],
				dim1[0][2]
			};

			y = region.Outline.Bounds.Top;
			var dim2 = new Point[2][];
			// The top chain runs from the outline start through the opening's start and the end of
			// its first segment to the end of outline segment 0, which gives wall, opening and
			// wall widths.
			dim2[0] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point(region.Openings[0].StartPoint.X, y), // left end pt of first vert
                new Point(region.Openings[0].Segments[0].EndPoint.X, y), // first vert
                new Point(region.Outline.Segments[0].EndPoint.X, y)
			};
			dim2[1] = new[]
			{
				dim2[0][0],
				dim2[0][3]
			};

			// Four left levels: the split at Y = 0, a chain through opening vertices, a chain
			// through outline vertices and the overall height.
			var dim3 = new Point[4][];			

			x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s=>s.EndPoint.X).First().EndPoint.X);
			dim3[0] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, 0),
				new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};
			// Vertical chain through the opening's start Y and the end Y of its segment 2, between
			// the outline's top and bottom ends.
			dim3[1] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, region.Openings[0].StartPoint.Y), // left end pt of first vert
                new Point(x, region.Openings[0].Segments[2].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};

			// Vertical chain through the ends of outline segments 10, 9 and 8.
			dim3[2] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y), 
				new Point(x, region.Outline.Segments[10].EndPoint.Y),
				new Point(x, region.Outline.Segments[9].EndPoint.Y),
				new Point(x, region.Outline.Segments[8].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};

			dim3[3] = new Point[]
			{
				dim3[0][0],
				dim3[0][2]
			};
			// dim3[2] begins and ends at the same Y values as the overall level dim3[3], so its
			// length equals the overall height.
			var offsetDist = Math.Max(Extension.Distance(dim1[2][0], dim1[2][1]), Extension.Distance(dim2[1][0], dim2[1][1]));
			offsetDist = Math.Max(offsetDist, Extension.Distance(dim3[2][0], dim3[2][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(dim1, dim1[0][0], 180, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim2, dim2[0][0], 0, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim3, dim3[0][0], 270, scene, dimensionPresenterSetup, comp, offsetDist);
		}

		/// <summary>
		/// Dimensions the Box1 variant. The code matches the box overload except for the opening
		/// vertex indices: the bottom chain reads opening segments 3 and 2 instead of 2 and 1.
		/// </summary>
		private static void PresentRegionDim(BeamShapeBox1 region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// default dim 
			if (dimensionPresenterSetup.DimLineType != CrossSection.CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double x;
			var y = region.Outline.Bounds.Bottom;

			var dim1 = new Point[3][];
			dim1[0] = new[]
			{
				new Point(region.Outline.Segments[8].EndPoint.X, y), // second vert ch end pt
				new Point(0, y),
				new Point((region.Outline.Segments[3]).EndPoint.X, y)
			};

			dim1[1] = new[]
			{
				new Point(region.Outline.Segments[8].EndPoint.X, y), // second vert ch end pt
				new Point(region.Outline.Segments[7].EndPoint.X, y),
				new Point(region.Openings[0].Segments[3].EndPoint.X, y), // second vert end pt
				new Point(region.Openings[0].Segments[2].EndPoint.X, y), // first vert end pt
                new Point((region.Outline.Segments[4]).EndPoint.X, y),
				new Point((region.Outline.Segments[3]).EndPoint.X, y)
			};

			dim1[2] = new[]
			{
				dim1[0][0],
				dim1[0][2]
			};

			y = region.Outline.Bounds.Top;
			var dim2 = new Point[2][];
			dim2[0] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point(region.Openings[0].StartPoint.X, y), // left end pt of first vert
                new Point(region.Openings[0].Segments[0].EndPoint.X, y), // first vert
                new Point(region.Outline.Segments[0].EndPoint.X, y)
			};
			dim2[1] = new[]
			{
				dim2[0][0],
				dim2[0][3]
			};

			var dim3 = new Point[4][];			

			x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s=>s.EndPoint.X).First().EndPoint.X);
			dim3[0] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, 0),
				new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};
			// This opening chain adds the end of opening segment 1, so it has one more point than
			// in the box overload.
			dim3[1] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, region.Openings[0].StartPoint.Y), // left end pt of first vert
                new Point(x, region.Openings[0].Segments[1].EndPoint.Y), // first vert
                new Point(x, region.Openings[0].Segments[2].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};

			dim3[2] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, region.Outline.Segments[10].EndPoint.Y), // second vert ch end pt
                new Point(x, region.Outline.Segments[9].EndPoint.Y),
				new Point(x, region.Outline.Segments[8].EndPoint.Y), // first vert
                new Point(x, region.Outline.Segments[6].EndPoint.Y)
			};

			dim3[3] = new Point[]
			{
				dim3[0][0],
				dim3[0][2]
			};
			// As in the box overload, the length of dim3[2] equals the overall height, because
			// both share the same end Y values.
			var offsetDist = Math.Max(Extension.Distance(dim1[2][0], dim1[2][1]), Extension.Distance(dim2[1][0], dim2[1][1]));
			offsetDist = Math.Max(offsetDist, Extension.Distance(dim3[2][0], dim3[2][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(dim1, dim1[0][0], 180, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim2, dim2[0][0], 0, scene, dimensionPresenterSetup, comp, offsetDist);
			DimensionPresenterHelpers.AddDimMultiLevel(dim3, dim3[0][0], 270, scene, dimensionPresenterSetup, comp, offsetDist);
		}

		/// <summary>
		/// Dimensions this shape only along the top and the left; there is no bottom group, and the
		/// outline needs at least 8 segments.
		/// </summary>
		private static void PresentRegionDim(BeamShapeTrevChamferHaunchS region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// default dim 
			if (dimensionPresenterSetup.DimLineType != CrossSection.CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double x;
			// The horizontal chain is projected onto the top edge of the bounds.
			var y = region.Outline.Bounds.Top;
			var dim1 = new Point[2][];

			// The chain runs from the start point X through the ends of segments 7, 6, 3 and 2 to
			// the end of segment 0.
			dim1[0] = new[]
			{
				new Point(region.Outline.StartPoint.X, y),
				new Point((region.Outline.Segments[7]).EndPoint.X, y), // second horz
                new Point((region.Outline.Segments[6]).EndPoint.X, y), // second vert
                new Point((region.Outline.Segments[3]).EndPoint.X, y), // first haunch vert
                new Point((region.Outline.Segments[2]).EndPoint.X, y), // first horz
                new Point((region.Outline.Segments[0]).EndPoint.X, y) // end point

            };

			// Overall width from the first and sixth points of the detailed chain.
			dim1[1] = new[]
			{
				dim1[0][0],
				dim1[0][5]
			};

			var dim3 = new Point[3][];

			x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			// Left level split at Y = 0, between the start point and the end of segment 4.
			dim3[0] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, 0),
				new Point(x, region.Outline.Segments[4].EndPoint.Y)
			};

			// Detailed vertical chain through the ends of segments 1 to 4.
			dim3[1] = new[]
			{
				new Point(x, region.Outline.StartPoint.Y),
				new Point(x, region.Outline.Segments[1].EndPoint.Y), // second horz
                new Point(x, region.Outline.Segments[2].EndPoint.Y), // second vert
                new Point(x, region.Outline.Segments[3].EndPoint.Y), // first haunch vert
                new Point(x, region.Outline.Segments[4].EndPoint.Y) // first horz
            };

			dim3[2] = new Point[]
			{
				dim3[0][0],
				dim3[0][2]
			};

			// Only two groups exist here, so the offset is the larger of the overall width and the
			// overall height.
			var offsetDist = Math.Max(Extension.Distance(dim1[1][0], dim1[1][1]), Extension.Distance(dim3[2][0], dim3[2][1]));
			// A local system rotation within 0.001 of zero gives angle 0; any other value gives
			// 180. Example: 0.0004 gives 0, and 90 gives 180.
			var rotation = dimensionPresenterSetup.LcsRotation.IsZero(0.001) ? 0 : 180;			

			DimensionPresenterHelpers.AddDimMultiLevel(dim1, dim1[0][0], rotation, scene, dimensionPresenterSetup, comp, offsetDist);
			// The left group keeps the fixed angle 270 whatever the rotation is.
			DimensionPresenterHelpers.AddDimMultiLevel(dim3, dim3[0][0], 270, scene, dimensionPresenterSetup, comp, offsetDist);
		}

	}
}
