/*
 * Builds Scene2D content for a pseudo-3D view of reinforced section results. It draws a strain
 * indicator as a polyline of scaled points with a disc symbol at one end, and generates
 * half-circle arc points in a chosen coordinate plane. It supplies a fixed red, blue and gray
 * palette. It also draws strain-diagram quadrilaterals with strain labels along the edges of a
 * section component's polygon. Every point is mapped through ProjectPoint before it is added to
 * the scene.
 */
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	using Math = System.Math;

	/// <summary>
	/// The class <c>ReinfSectionResultsPresenter3D</c>
	/// </summary>
	public static partial class ReinfSectionResultsPresenter3D
	{
		/// <summary>
		/// Each point is scaled by d, and consecutive pairs are drawn as segments. The disc is
		/// placed at the first point when drawDiscSymbol is true and at the last point otherwise.
		/// It is oriented toward the point four indices inward, so the list needs at least five
		/// points.
		/// </summary>
		private static Scene2D CreateSectionScene(double d, IList<Point3D> strainIntervals, Scene2D.Pen yellowIndicatorPen, bool drawDiscSymbol = true)
		{
			Scene2D scene = new Scene2D();

			for (int i = 0; i < strainIntervals.Count - 1; i++)
			{
				DrawLine3D(
					new Point3D(strainIntervals[i].X * d, strainIntervals[i].Y * d, strainIntervals[i].Z * d),
					new Point3D(strainIntervals[i + 1].X * d, strainIntervals[i + 1].Y * d, strainIntervals[i + 1].Z * d),
					scene,
					yellowIndicatorPen);
			}
			Point3D origin = null;
			int indicatorTextIndex = 0;
			int centerIndicatorDistanceRange = 4;
			if (drawDiscSymbol)
			{
				origin = strainIntervals.FirstOrDefault();
				indicatorTextIndex = centerIndicatorDistanceRange;
			}
			else
			{
				origin = strainIntervals.LastOrDefault();
				// For 17 points the neighbour index is 12, or 4 in the other branch.
				indicatorTextIndex = strainIntervals.Count - 1 - centerIndicatorDistanceRange;
			}

			Point3D originNeighbour = strainIntervals[indicatorTextIndex];
			// The orientation comes from the unscaled vector from origin to neighbour; only its
			// direction matters here.
			Matrix44 rot = new Matrix44(
				new Vector3D(
				originNeighbour.X - origin.X,
				originNeighbour.Y - origin.Y,
				originNeighbour.Z - origin.Z));

			// The disc radius is half the scale d, and its centre is the projected, scaled origin.
			ISceneItem emptyDisc = scene.AddSubScene(
				CreateDiscSymbol(d / 2, rot, yellowIndicatorPen),
				1,
				0,
				ProjectPoint(origin.X * d, origin.Y * d, origin.Z * d),
				"",
				null,
				"");

			return scene;
		}
		/// <summary>
		/// Produces 17 points at angles π/18·i + strainDegree for i = 1..17, leaving out the 0 and
		/// π endpoints. pointsCount 2 selects the XY plane, 1 selects XZ, and any other value
		/// selects YZ. For example, i = 9 with strainDegree 0 gives angle π/2, which is (0, 1, 0)
		/// in XY.
		/// </summary>
		static IList<Point3D> GenerateArcPoints(int pointsCount, double strainDegree)
		{
			int delta = 1;
			int segmentCount = 18;
			IList<Point3D> points = new List<Point3D>();
			for (int i = delta; i <= segmentCount - delta; i++)
			{
				double degree = Math.PI / segmentCount * i + strainDegree;

				if (pointsCount == 2)
				{
					points.Add(new Point3D(Math.Cos(degree), Math.Sin(degree), 0));
				}
				else if (pointsCount == 1)
				{
					points.Add(new Point3D(Math.Cos(degree), 0, Math.Sin(degree)));
				}
				else
				{
					points.Add(new Point3D(0, Math.Sin(degree), Math.Cos(degree)));
				}
			}
			return points;
		}
		private static Color GetPrimaryColor()
		{
			return Colors.Red;
		}
		private static Color GetSecondaryColor()
		{
			return Colors.Blue;
		}
		private static Color GetTertiaryColor()
		{
			return Colors.Gray;
		}

		/// <summary>
		/// Does nothing when pd is null. sectComp must be a ModelPolygonComponent, or the cast
		/// below yields null.
		/// </summary>
		private static void DrawPolygonWithLabels(ISectCompModel sectComp, PlaneDeformation pd, double strainGradientUnits,
			Color polygonColor, double fontSize, SetupPresenter setupPresenter, double rotationAngle, Scene2D scene)
		{
			if (pd == null)
			{
				return;
			}
			Scene2D.Pen pen = new Scene2D.Pen(polygonColor, 0);
			Scene2D.FontPattern patternFont = new Scene2D.FontPattern(String.Empty, polygonColor, Scene2D.FontStyle.Normal, null);
			Scene2D.Brush zoneBrush = new Scene2D.Brush(-20, fontSize, Colors.Black, pen);

			double eFibreMax = 0;
			double eFibreMin = 0;
			PlaneDeformationExtension.getDeltaStrainYZforCurvature(sectComp, pd, out eFibreMax, out eFibreMin, false);

			Matrix rotation = new System.Windows.Media.Matrix();
			// Matrix.Rotate takes degrees, so the radian angle is converted here.
			rotation.Rotate(rotationAngle * 180.0 / Math.PI);

			int indexCurvePoly = 1;
			// Negates the strain axis, so positive strain is drawn toward negative first projected
			// coordinates.
			double scaleX = -1.0;
			double strainWidth = Scene2D.getG_strainWidth();

			IPolygon2D modelPolygon = (sectComp as ModelPolygonComponent).Polygon;
			// Walks the vertex pairs (0,1) through (n-2,n-1) and skips edges the component does
			// not cover.
			while (indexCurvePoly < modelPolygon.Count)
			{
				System.Windows.Point begPoly = modelPolygon[indexCurvePoly - 1];
				System.Windows.Point endPoly = modelPolygon[indexCurvePoly];

				//draw polygon between model points
				if (CoversSegment(sectComp, begPoly, endPoly))
				{
					double strainBeg = sectComp.getStrainFromPlaneDeformForPoint(pd, begPoly);
					double strainEnd = sectComp.getStrainFromPlaneDeformForPoint(pd, endPoly);
					IList<System.Windows.Point> polyPoints = new List<System.Windows.Point>();
					System.Windows.Point pointToRotate = rotation.Transform(begPoly);
					// Builds a quad from the zero line at the rotated start vertex, out to the
					// scaled strain, and back at the end vertex.
					polyPoints.Add(ProjectPoint(0, pointToRotate.X, pointToRotate.Y));
					polyPoints.Add(ProjectPoint(scaleX * strainGradientUnits * strainBeg, pointToRotate.X, pointToRotate.Y));
					pointToRotate = rotation.Transform(endPoly);
					polyPoints.Add(ProjectPoint(scaleX * strainGradientUnits * strainEnd, pointToRotate.X, pointToRotate.Y));
					polyPoints.Add(ProjectPoint(0, pointToRotate.X, pointToRotate.Y));
					ISceneItem obj = scene.AddPolygon(new Polygon2D(polyPoints, true, null), pen, zoneBrush, null);

					//draw text
					if(MathUtils.isGreaterThan(eFibreMax,eFibreMin,strainBeg,setupPresenter.RoundingDigits))
					{
						pointToRotate = rotation.Transform(begPoly);
						// A zero strain label sits half a strain width to the right and is
						// left-aligned. Other labels sit to the left and are right-aligned.
						System.Windows.Point pt =
						Utils.DoubleEquals(strainBeg, 0, 1e-10)
						?
							ProjectPoint(scaleX * strainGradientUnits * strainBeg + strainWidth / 2, pointToRotate.X, pointToRotate.Y) :
							ProjectPoint(scaleX * strainGradientUnits * strainBeg - strainWidth / 2, pointToRotate.X, pointToRotate.Y);
						Scene2D.TextAlign textAlign = Utils.DoubleEquals(strainBeg, 0, 1e-10) ? Scene2D.TextAlign.Left : Scene2D.TextAlign.Right;
						ISceneItem item = scene.AddText(
							(string)new StrainConverter().Convert(strainBeg, typeof(double), null, null),
							strainWidth,
							pt,
							-20, textAlign, patternFont, null);
					}
				}
				indexCurvePoly++;
			}
		}
	}
}
