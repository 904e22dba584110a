/*
 * Draws a cross-section center line into a 2D scene. Unless onlyLinks is set, each segment's
 * geometry becomes a dashed red path region. Then each link becomes a dark blue line between two
 * points found on its start and end segments, with a filled dot at each end.
 */
namespace GALVENO.UI.Presentation2D.CrossSection
{
	using CI.Geometry2D;
	using CI.SceneDrw2D;
	using GALVENO.StructModel.Libraries.CrossSection;
	using System.Windows;
	using System.Windows.Media;

	public class CssCenterLinePresenter
	{		
		public static void PresentCenterLine(ICssCenterLine centerline, Scene2D scene, bool onlyLinks = false, bool tagObject = false, double presentRotation = 0.0)
		{
			if (!onlyLinks)
			{
				var linesThick = -0.0002;
				Scene2D.Pen penLines = new Scene2D.Pen(Colors.Red, linesThick, Scene2D.Pen.PatternDash(-0.002));
				foreach (var segm in centerline.Segments)
				{
					scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(segm.Geometry, false), penLines, null);
				}
			}

			// CenterLinks
			var linkThick = -0.0005;
			var circleRadius = -0.0007;
			Scene2D.Pen pen = new Scene2D.Pen(Colors.DarkBlue, linkThick);
			Scene2D.Brush brush = new Scene2D.Brush(Colors.DarkBlue);
			foreach (var link in centerline.Links)
			{
				Point p1 = (Point)link.StartSegment.Geometry.StartPoint;
				// Each link point is taken on the first sub-segment of the segment's geometry at
				// the link's ratio, measured from the geometry's start point.
				Point pLink1 = link.StartSegment.Geometry.Segments[0].GetPointOnSegment(ref p1, link.StartRatio);
				Point p2 = (Point)link.EndSegment.Geometry.StartPoint;
				Point pLink2 = link.EndSegment.Geometry.Segments[0].GetPointOnSegment(ref p2, link.EndRatio);
				scene.AddLine(pLink1, pLink2, pen, null);
				scene.AddCircle(pLink1, circleRadius, brush, null);
				scene.AddCircle(pLink2, circleRadius, brush, null);
			}
		}
	}
}
