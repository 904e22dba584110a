/*
 * Builds and compares the 2D outlines of wall openings and dapped ends. GetOpeningPolyline first
 * builds an outline from the opening's shape code or its own 3D curve, then places it with a
 * matrix made by BuildPartMatrix. The private helpers test containment with PointInsideRegion2D
 * and overlap with ClipperController. TryMergeRegions2 uses them to fold overlapping outlines into
 * a merged set held in the caller's list. No state is shared between calls; each clipper is
 * created locally and cleared between passes.
 */
using CI.Geometry2D;
using ClipperLib;
using SyneLin.DRDesign.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Geometry3D;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// Это класс помощник для работы с трехмерными моделями
	/// </summary>
	public static partial class Member3DHelper
	{
		/// <summary>
		/// Returns true as soon as one constant swept cross-section's outline fails IsEnclosedBy
		/// against polyType, and false when every outline passes or there are no such sections.
		/// </summary>
		private static bool IsInsideSweptSolid(IDRModel3D model3D, IPolyLine2D polyType)
		{
			foreach (var swept in model3D.GeometricModel.CrossSections.OfType<SweptSolid3DConstant>().ToList())
			{
				if (!IsEnclosedBy(swept.Region.Outline, polyType))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Проверяем что вложеннная полилиния лежит внутри полилинии в области клипера
		/// </summary>
		private static bool IsEnclosedBy(IPolyLine2D innerPolyLine, IPolyLine2D polyType)
		{
			// The first test runs with innerPolyLine as the region and polyType as the tested
			// shape, at a 1e-12 tolerance; any result but Outside makes the method return false.
			var pt = new PointInsideRegion2D(innerPolyLine);
			pt.SetMethodType(PointInsideRegion2D.MethodType.PointInPolygon);
			if (pt.StartTest(polyType, 1e-12) == PointInsideRegion2D.Result.Outside)
			{
				// The reverse test runs polyType as the region and innerPolyLine as the tested
				// shape.
				var pt2 = new PointInsideRegion2D(polyType);
				pt2.SetMethodType(PointInsideRegion2D.MethodType.PointInPolygon);
				var intersect = pt2.StartTest(innerPolyLine, 1e-12);
				if (intersect == PointInsideRegion2D.Result.PartiallyInside)
				{
					// On a partial hit the two outlines are unioned. If that union is one region
					// with no openings and matches polyType within 1e-5, innerPolyLine adds
					// nothing outside polyType and counts as enclosed.
					var clipper = new ClipperController(5, 1e7, true);
					clipper.AddPolygon(polyType, PolyType.ptSubject);
					clipper.AddPolygon(innerPolyLine, PolyType.ptClip);
					var region = clipper.Union();

					if (region.Count() == 1)
					{
						var reg = region.FirstOrDefault();
						if (reg != null)
						{
							if (reg.Openings.Count == 0)
							{
								// на сколько парциально внутри?
								if (GeometryHelper.IsEqual(reg.Outline, polyType, 0.00001))
								{
									// отверстие по всей длине принадлежит фигуре
									return true;
								}
							}
						}
					}
				}

				// In every other case the reverse test decides, and only an Inside result counts.
				return intersect == PointInsideRegion2D.Result.Inside;
			}

			return false;
		}

		private static IList<IPolyLine2D> SeparatePolylines(IPolyLine2D ipt, IList<IPolyLine2D> secondList, out IList<IPolyLine2D> outerList)
		{
			// outerList is always set to null here. The result is a new list holding the same
			// polylines as secondList in the same order.
			outerList = null;
			var res = new List<IPolyLine2D>();
			foreach (var pt in secondList)
			{
				res.Add(pt);
			}
			return res;
		}

		private static IList<IRegion2D> ClipPolylinesToRegions(IPolyLine2D ipt, IList<IPolyLine2D> secondList, out IList<IPolyLine2D> outerList)
		{
			IList<IPolyLine2D> curList = SeparatePolylines(ipt, secondList, out outerList);
			var fill = true;
			// Fills ipt with the polylines at a 1e7 scale. outerList stays null as set by
			// SeparatePolylines.
			return GeometryHelper.FillPolyLines(ipt, curList, fill, 1e7, true);
		}

		/// <summary>
		/// Returns false when ipt and polyType do not overlap, and leaves secondList untouched.
		/// Otherwise it rebuilds secondList. Regions that share no area with the current result
		/// keep their own outline, and the merged result's outlines are added at the end. The
		/// result starts as polyType and is only replaced by a non-empty union, so the overlapping
		/// path always returns true.
		/// </summary>
		private static bool TryMergeRegions2(IPolyLine2D ipt, IPolyLine2D polyType, ref List<IPolyLine2D> secondList)
		{
			if (PolylinesOverlap(ipt, polyType))
			{
				var ress = new List<IRegion2D>();
				ress.Add(GeometryHelper.NormalPolyLineToClockwise(polyType));
				var res = ress;

				ClipperController clipper = new ClipperController(5, 1e7, true)
				{
					ClipFillType = PolyFillType.pftNonZero,
					SubjectFillType = PolyFillType.pftNonZero
				};

				var regions = new List<IRegion2D>();
				foreach (var reg in secondList)
				{
					regions.Add(GeometryHelper.NormalPolyLineToClockwise(reg));
				}

				secondList.Clear();

				foreach (var region in regions)
				{
					foreach (var region2 in res)
					{
						clipper.AddRegions(region2, region);
					}

					var uRes = clipper.Intersection();
					if (uRes.Any())
					{
						// body regions
						clipper.AddRegions(uRes, PolyType.ptSubject);
						var cRes = clipper.Union();
						if (cRes != null && cRes.Any())
						{
							res = new List<IRegion2D>();
							res.AddRange(cRes);
						}
					}
					else
					{
						secondList.Add(region.Outline);
					}

					// Clearing lets the next region start with empty clipper input.
					clipper.Clear();
				}

				if (res.Count > 0)
				{
					foreach (var region in res)
					{
						secondList.Add(region.Outline);
					}

					return true;
				}
			}

			return false;
		}

		internal static bool PolylinesOverlap(IPolyLine2D one, IPolyLine2D second)
		{
			// The same reference counts as no overlap, so a polyline is never merged with itself.
			if (second == one)
			{
				return false;
			}

			ClipperController clipper = new ClipperController(5, 1e8, false);
			clipper.ClipFillType = PolyFillType.pftNonZero;
			clipper.SubjectFillType = PolyFillType.pftNonZero;

			clipper.AddRegions(GeometryHelper.NormalPolyLineToClockwise(one), GeometryHelper.NormalPolyLineToClockwise(second));
			// что переплетено
			return clipper.Intersection().Any();
		}

		/// <summary>
		/// Получаем проекцию проема относительно стены
		/// </summary>
		public static IPolyLine2D GetOpeningPolyline(IDRModel3D model3D, IOpeningParam param)
		{
			// Returns null when the shape code is not a preset shape and no usable curve is given.
			var ptOpening = CreateOpeningOutline(model3D, param);
			if (ptOpening is null)
			{
				return null;
			}

			var matrix = CreateOpeningMatrix(model3D, param, ptOpening);
			return ptOpening.Transform(ref matrix);
		}

		private static IPolyLine2D CreateOpeningOutline(IDRModel3D model3D, IOpeningParam param)
		{
			IPolyLine2D ptOpening = null;
			switch (param.ShapeCode)
			{
				case WallShapeCode.Rectangular:
					return CreateOffsetRectanglePolyLine2D(param.Width, param.Height, 0, 0, true);
				case WallShapeCode.RectangularByOffsets:
					return CreateBoundedPolyLine2D(
								 -param.Xplc,
								 param.Yplc,
								 -param.Zplc,
								 param.Xsize,
								 param.Ysize,
								 param.Zsize,
								 param.OffsetStart,
								 param.OffsetEnd,
								 false);
				case WallShapeCode.Circle:
					// For a circle, precise is the angular step in degrees. a is the arc length of
					// one step. When it is shorter than half the total width, the step grows. For
					// example, with rad 100 and width 40, a is about 8.73 and below 20. degree is
					// then about 11.46, so the step becomes 11.25.
					var degLen = model3D.GetTotalWidthWithExpansionJoint();
					var rad = param.FiOrDiam / 2;
					double precise = 5;

					double a = Math.PI * rad / 180 * precise;
					if (a < degLen / 2)
					{
						double degree = degLen / 2 * 180 / (Math.PI * rad);
						if (degree >= 14)
						{
							precise = 15;
						}
						else if (degree >= 11)
						{
							precise = 11.25;
						}
						else if (degree >= 8.5)
						{
							precise = 9;
						}
						else if (degree >= 7)
						{
							precise = 7.5;
						}
						else if (degree >= 5.5)
						{
							precise = 5.625;
						}
					}

					return CreateCenteredPolyLine2D(param.FiOrDiam, true, precise, true);
				default:
					break;
			}

			// A line curve with any vertex wins over the polygon. A polygon needs at least 3
			// vertices.
			if (param.LineCurve3D != null
				&& param.LineCurve3D.Vertices.Count > 0)
			{
				ptOpening = param.LineCurve3D.ToPolyLine2DXY(true);
			}
			else if (param.PolygonCurve3D != null
					 && param.PolygonCurve3D.VertexNumber >= 3)
			{
				ptOpening = param.PolygonCurve3D.ToPolygon2DXY(true);
			}

			if (ptOpening is null)
			{
				return null;
			}

			return ptOpening;
		}

		private static Matrix CreateOpeningMatrix(IDRModel3D model3D, IOpeningParam param, IPolyLine2D ptOpening)
		{
			var dr = model3D;
			var loc2D = param.Direction;
			var posSketch = param.GetPositionSketch;
			var xPl = param.GetXPlus;
			var zPl = param.GetZPlus;
			var side = param.Side;
			var shape = param.ShapeCode;
			// RectangularByOffsets outlines get a fixed zScaler of -1 instead of param.ZScaler.
			var zScaler = shape != WallShapeCode.RectangularByOffsets ? param.ZScaler : -1;

			return Member3DHelper.BuildPartMatrix(
						   dr,
						   loc2D,
						   posSketch,
						   xPl,
						   zPl,
						   side,
						   zScaler,
						   ptOpening);
		}

		private static Matrix CreateDappedEndMatrix(IDRModel3D model3D, IDappedEndParam param, IPolyLine2D ptOpening)
		{
			var dr = model3D;
			var loc2D = param.Parameter;
			// The sketch position's X and Z feed this BuildPartMatrix overload, and Side is passed
			// in two argument slots.
			var xPl = param.GetPosSketch3DPlc.X;
			var zPl = param.GetPosSketch3DPlc.Z;

			return Member3DHelper.BuildPartMatrix(
				dr,
				loc2D,
				xPl,
				zPl,
				param.Depth,
				param.Side,
				param.Side,
				ptOpening);
		}
	}
}
