/*
 * Builds the line geometry for one rectangular bearing plate, grouped by a string key and then by
 * an integer index, each entry a list of 3D points. The outline is taken into its member's local
 * frame with the inverted member matrix, corners are picked there from segment ends, then mapped
 * back through the member matrix and lifted to a working height. A point support with a nonzero
 * angle adds a pillar down to the support point. With grillage also requested, only the pillar and
 * foundation entries are returned.
 */
namespace SyneLin.DRDesignPresenter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;
	using CI.GiCL2D;
	using CI.Geometry2D;
	using CI.Geometry3D;
	using SyneLin.DRDesign;

	public static partial class DRModel3DPresenter
	{
		private static IDictionary<string, IDictionary<int, IList<Point3D>>> CreateBearingPlateGraphics(IDRModel3D model, int bearingPlateIndex, int supportIndex, bool isNeedGrillage)
		{
			var rectBPParam = model.GetRectBearingPlateParam(bearingPlateIndex);
			var bpRectInfo = rectBPParam != null ? model.GetRectBearingPlateInfo(rectBPParam) : null;
			// Returns null unless both plate lookups succeed and the outline has exactly four
			// segments, since corners are read from the ends of segments 0 to 2.
			if (bpRectInfo == null || bpRectInfo.Item1 == null || rectBPParam.Member1D == null || bpRectInfo.Item1.Segments.Count != 4)
				return null;

			var supportParam = model.GetPointSupport(supportIndex);
			var rotate = supportParam != null ? supportParam.Angle : 0.0;
			var support = model.GetSupport3Ds().OfType<PointSupport3D>().FirstOrDefault(s => s.Index == supportIndex);
			var found3DSLineInfo = new Dictionary<string, IDictionary<int, IList<Point3D>>>();
			var attr = GetMemberAttrByIndex(model, rectBPParam.Member1D.Id);
			// Without member attributes the identity matrix is used, so local and global
			// coordinates coincide.
			var matrix = attr?.Matrix ?? new Matrix();
			var tmpMatrix = new Matrix();
			tmpMatrix.Append(matrix);
			// A copy is inverted so matrix itself stays usable for mapping local points back to
			// global ones.
			tmpMatrix.Invert();
			var polyline = MakePolyLine(bpRectInfo.Item1, tmpMatrix);
			var dir = new Direction((Point)polyline.Segments[0].EndPoint, (Point)polyline.Segments[1].EndPoint);
			var angle = Utils.RadToDeg(Utils.GetAngle(dir.ToVector()));
			var rotation = new Matrix();
			rotation.Rotate(angle);
			Utils.AssertEqual(Utils.RadToDeg(Utils.GetAngle(rotation.Transform(new Direction((Point)polyline.StartPoint, (Point)polyline.Segments[0].EndPoint).ToVector()))), 90.0, 0.001);
			var tmpbottomDepth = model.GetPosition(rectBPParam.Member1D);
			// Working height is plate top minus half the top part; for example Thick 20, position
			// 100, TopPartThick 10 gives 115.
			var tmpz = rectBPParam.Thick + tmpbottomDepth - rectBPParam.TopPartThick / 2;
			var leftDown = polyline.Segments[0].EndPoint;
			var rightDown = polyline.Segments[1].EndPoint;
			var leftDownPoint = matrix.Transform((Point)leftDown);
			var leftUp = ToPoint3D(leftDownPoint, tmpz);
			var rightDownPoint = matrix.Transform((Point)rightDown);
			var rightUp = ToPoint3D(rightDownPoint, tmpz);
			// This edge line, from the end of segment 0 to the end of segment 1, seeds both the
			// foundation and bolt entries.
			var points = new List<Point3D> { leftUp, rightUp };
			IList<Point3D> pillarPoints = null;
			var dir2 = new Direction(leftDownPoint, rightDownPoint);

			IDictionary<int, IList<Point3D>> founds3DPoints = null;

			if (support != null)
			{
				// The pillar exists only when the support angle differs from zero by more than
				// 1e-6.
				if (!Utils.IsZero(rotate, 1e-6))
				{
					var sp = new Point((leftDown.X + rightDown.X) / 2.0, (leftDown.Y + rightDown.Y) / 2);
					var point = ToPoint3D(matrix.Transform(sp), tmpz);
					var supportPoint = support.Point as IPoint3D;
					pillarPoints = new List<Point3D> { point, supportPoint as Point3D };

					Vector pillarWidth = -new Vector(dir2.X, dir2.Y);
					// The pillar marker is centred on the edge midpoint and reaches 0.3 times dir2
					// to each side.
					Point3D start = ToPoint3D(matrix.Transform(sp) + pillarWidth * 0.3, tmpz);
					Point3D end = ToPoint3D(matrix.Transform(sp) - pillarWidth * 0.3, tmpz);

					var found3DSPoints = new Dictionary<int, IList<Point3D>> { { 0, new List<Point3D> { start, end } } };
					found3DSLineInfo.Add(StringConsts.PILLAR_KEY, found3DSPoints);
					if (isNeedGrillage)
					{
						founds3DPoints = new Dictionary<int, IList<Point3D>> { { 0, pillarPoints } };
						found3DSLineInfo.Add(StringConsts.FOUND_KEY, founds3DPoints);
						// This early return leaves out the bolt and center entries.
						return found3DSLineInfo;
					}
				}
			}

			founds3DPoints = new Dictionary<int, IList<Point3D>> { { 0, points } };
			if (pillarPoints != null)
				founds3DPoints.Add(1, pillarPoints);

			if (Utils.IsCoincide(rectBPParam.Angle, 0.0, 0.001))
			{
				var lcenter = matrix.Transform((Point)leftDown) + dir2 * rectBPParam.Width / 2;

				var deepDown = ToPoint3D(lcenter, tmpz);
				var deepUp = ToPoint3D(lcenter - dir * rectBPParam.Angle, tmpz);
				// The key is Count+1, so it becomes 3 after a pillar at index 1 and 2 otherwise;
				// indexes are not contiguous.
				founds3DPoints.Add(founds3DPoints.Count + 1, new List<Point3D> { deepUp, deepDown });
			}

			found3DSLineInfo.Add(StringConsts.FOUND_KEY, founds3DPoints);

			founds3DPoints = new Dictionary<int, IList<Point3D>> { { 0, points } };
			if (Utils.IsCoincide(rectBPParam.Angle, 0.0, 0.001))
			{
				// For a plate angle near zero, the bolt entry holds only a vertical line at key 1,
				// from the plate top down to its bottom position.
				founds3DPoints.Clear();

				var lHalf = matrix.Transform(new Point(leftDown.X, polyline.Segments[2].EndPoint.Y));
				var lUpHalf = new Point3D();
				lUpHalf.X = lHalf.X;
				lUpHalf.Z = rectBPParam.Thick + tmpbottomDepth;
				lUpHalf.Y = lHalf.Y;

				var lDownHalf = new Point3D();
				lDownHalf.X = lHalf.X;
				lDownHalf.Z = tmpbottomDepth;
				lDownHalf.Y = lHalf.Y;

				founds3DPoints.Add(founds3DPoints.Count + 1, new List<Point3D> { lUpHalf, lDownHalf });
			}

			found3DSLineInfo.Add(StringConsts.BOLT_KEY, founds3DPoints);

			// The center line joins the ends of segments 2 and 1 at the working height.
			var downRight = ToPoint3D(matrix.Transform((Point)polyline.Segments[2].EndPoint), tmpz);
			var downLeft = ToPoint3D(matrix.Transform((Point)polyline.Segments[1].EndPoint), tmpz);

			var currentPoint = new Dictionary<int, IList<Point3D>> { { 0, new List<Point3D> { downRight, downLeft } } };

			found3DSLineInfo.Add(StringConsts.CENTER_KEY, currentPoint);

			return found3DSLineInfo;
		}
	}
}
