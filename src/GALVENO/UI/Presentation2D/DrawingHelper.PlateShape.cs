using System;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using SyneLin.Connections.Model;
using Colors = System.Windows.Media.Colors;

namespace GALVENO.UI.Presentation2D
{
	public static partial class DrawingHelper
	{
		/// <summary>
		/// Draws the plate outline and openings into <paramref name="scene"/>, seen from the plate's LCS Z axis; turned a
		/// quarter turn when <paramref name="rotatedModel"/>, and half a turn when the LCS Z axis points about against
		/// global Y, so the drawing is not upside down. Optionally filled, with the holes of the fasteners through the
		/// plate and with the outline dimensions.
		/// </summary>
		public static void DrawPlateShape(Scene2D scene, IPlate plate, IConnectionModel model, bool dimensionLines, bool drawFasteners, bool rotatedModel, bool fillShape)
		{
			Matrix44 frame = DrawingFrame(plate, rotatedModel);
			Path2D shape = ConvertorGeometry2DToPath2D.Convert(GeomOperation.ConvertTo2D(frame, plate.Geometry));

			if (fillShape)
			{
				scene.AddRegion(shape, new Scene2D.Brush(Colors.LightGray));
			}

			scene.AddRegion(shape, new Scene2D.Pen(Colors.Black));

			if (drawFasteners && model != null)
			{
				foreach (IFastenerGrid grid in model.ConnectorGrids.Values.Where(g => g.ConnectedParts != null && g.ConnectedParts.Any(p => p.Plate?.UniqueId == plate.UniqueId)))
				{
					foreach (IConnector fastener in grid.Fasteners)
					{
						Point3D centre = frame.TransformToLCS(grid.LCS.TransformToGCS(new Point3D(fastener.PositionInGrid.X, fastener.PositionInGrid.Y, 0.0)));
						scene.AddRegion(Circle(new Point(centre.X, centre.Y), fastener.Properties.BoreHole / 2.0), new Scene2D.Pen(Colors.Black));
					}
				}
			}

			if (dimensionLines)
			{
				DrawOutlineDimension(scene, shape);
			}
		}

		/// <summary>A new scene with the plate drawn as <see cref="DrawPlateShape(Scene2D, IPlate, IConnectionModel, bool, bool, bool, bool)"/> draws it.</summary>
		public static Scene2D DrawPlateShape(IPlate plate, IConnectionModel model, bool dimensionLines, bool drawFasteners, bool rotatedModel, bool fillShape)
		{
			var scene = new Scene2D();
			DrawPlateShape(scene, plate, model, dimensionLines, drawFasteners, rotatedModel, fillShape);
			return scene;
		}

		/// <summary>Thickness, sizes along the LCS X and Y axes and material, e.g. "P10x200-300 (S355)".</summary>
		public static string GetPlateInfo(IPlate plate)
		{
			Rect2D boundary = plate.GetShape().MakeBoundary();
			return $"P{new ThicknessUnitConverter().Convert(plate.Thickness, typeof(string), null, null)}x{new PLConverter().Convert(boundary.Width, typeof(string), null, null)}-{new PLConverter().Convert(boundary.Height, typeof(string), null, null)} ({plate.Material?.Name})";
		}

		/// <summary>Turns the plate's LCS a quarter turn about its Z axis when <paramref name="rotatedModel"/>, so its long side lies along X.</summary>
		public static void SetBestPlateOrientation(bool rotatedModel, IPlate plate)
		{
			if (rotatedModel)
			{
				var lcs = new Matrix44(plate.LCS);
				lcs.Rotate(Math.PI / 2, plate.LCS.AxisZ);
				plate.LCS = lcs;
			}
		}

		private static Matrix44 DrawingFrame(IPlate plate, bool rotatedModel)
		{
			var frame = new Matrix44(plate.LCS);
			Point3D up = frame.TransformToLCS(new Point3D(frame.Origin.X, frame.Origin.Y, frame.Origin.Z + 1.0));
			double angle = Math.Abs(GeomTools2D.AngleBetweenVectors(new Vector(0.0, 1.0), new Vector(up.X, up.Y)));
			if (rotatedModel)
			{
				frame.Rotate(Math.PI / 2, plate.LCS.AxisZ);
			}

			if (angle > 0.85 * Math.PI && angle < 1.15 * Math.PI)
			{
				frame.Rotate(-Math.PI, plate.LCS.AxisZ);
			}

			return frame;
		}

		private static Path2D Circle(Point centre, double radius)
		{
			var circle = new Path2D.Polyline { Begin = new Point(centre.X + radius, centre.Y), IsClosed = true };
			circle.Segments.Add(new Path2D.ArcSegment { Middle = new Point(centre.X, centre.Y + radius), End = new Point(centre.X - radius, centre.Y) });
			circle.Segments.Add(new Path2D.ArcSegment { Middle = new Point(centre.X, centre.Y - radius), End = new Point(centre.X + radius, centre.Y) });
			return new Path2D { circle };
		}
	}
}
