/*
 * Builds the dimension lines for a column base plate in the 3D connection scene and adds each one
 * both to the target data model and to the caller's cache. It first finds the base plate among the
 * given parts. It then models the foundation block as a rectangular plate: the bounding box of the
 * plate outline, grown by the block offsets and placed below the plate and any grout joint.
 * Depending on the plate size method, it dimensions either the plate edges with their side
 * offsets, or the plate extents together with the first opening. It then adds the foundation
 * height, anchor positions and anchor length when block offsets or anchoring points exist, using
 * points from GetDimensionLinePointsForAnchoring bounded by GetProfileBoundary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.CommonUI.Main;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Presentation.Scene3D;
using CI.CommonUI;
using CI.DataModel;
using CI.DataModel.Default;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ResultsStorage;
using CI.ServicesCommon;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene2D;
using SyneLin.Presentation.Scene3D.Resources;
using PrideZa.CommonUI.Main;
using PrideZa.ConnectionDrawing;
using PrideZa.Plugin.Commands;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		/// <summary>
		/// Draws base plate dimension lines
		/// </summary>
		/// <param name="arg">Connection Data</param>
		/// <param name="target">Target data model</param>
		/// <param name="bp">Base plate data</param>
		/// <param name="plates">Plate list</param>
		/// <param name="cache">Object cache</param>
		private void DrawDimensionLinesBasePlate(IConnectionDataRepository arg, IDataModel target, IBasePlateParam bp, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
		{
			IConnectedBeam conBeam = bp.Column;
			IDataModel dataModel = target;

			// Outline points of every passed part, each cast to IPlate, are gathered here; only
			// the edge-offset branch hands them to its dimension lines as CollisionPoints.
			List<IPoint3D> collisionPoints = new List<IPoint3D>();
			foreach (var part in plates)
			{
				GeomOperation.ConvertPolylineToPointList((part as IPlate).Geometry.Outline, collisionPoints, false, 15);
			}

			// Only the first part typed BasePlate is dimensioned; if there is none, the method
			// returns before any dimension line is added.
			IConnectionPart basePlate = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.BasePlate);
			if (basePlate == null)
				return;

			IPlate bp_geometry = basePlate as IPlate;

			var delka_fundbetonu = bp.FoundationBlockHeight;
			// sb stays 0 unless the contact is grout or undergrout, so a direct contact places the
			// block right under the plate.
			double sb = 0.0;

			if (bp.BasePlateContact == BasePlateContactType.Grout || bp.BasePlateContact == BasePlateContactType.Undergrout)
				sb = bp.MortarJointThickness;

			// A copy of the plate's frame, used to take outline points into local coordinates and
			// to bring block corners back to global ones.
			var mat = new Matrix44(bp_geometry.LCS as Matrix44); // H->G

			// enlageted base plate
			var blok = new Plate();
			// The block reuses the plate's frames, so its bounding box and the plate's share the
			// same local X and Y axes.
			blok.ResetGeometry(new Region3D());
			(blok.Geometry as Region3D).LCS = (bp_geometry.OriginalGeometry as Region3D).LCS;
			blok.LCS = bp_geometry.LCS;

			// The shift runs from the plate's local z=0 to below the plate and the joint; for
			// example, thickness 20 with a 30 joint gives -10 - 30 = -40 along local Z, turned
			// into a global vector so Move can apply it.
			var movevec = new Vector3D(0, 0, -0.5 * bp_geometry.Thickness - sb);
			movevec = mat.TransformToGCS(movevec);

			// Left, Right, Top and Bottom grow the block beyond the plate outline; each side
			// counts as present only when it exceeds 0.001.
			var bvertical = DataHelper.ParseToOffset(bp.FoundationBlockOffset, 1);
			List<IPoint3D> anchorPoints = null;
			BoundingBox3D anchorBox = null;

			BoundingBox3D outline = new BoundingBox3D();
			// Arcs also add their intermediate point, so a curved edge bulging past its end points
			// still widens the box.
			foreach (var segment in bp_geometry.OriginalGeometry.Outline.Segments)
			{
				outline.Inflate(mat.TransformToLCS(segment.StartPoint));
				outline.Inflate(mat.TransformToLCS(segment.EndPoint));

				if (segment is ArcSegment3D)
				{
					outline.Inflate(bp_geometry.LCS.TransformToLCS((segment as ArcSegment3D).IntermedPoint));
				}
			}

			// The four block corners are the outline box grown by the side offsets at local z=0;
			// for example, box X from -150 to 150 with Left 50 and Right 30 gives block X from
			// -200 to 180.
			var l_bottom = mat.TransformToGCS(new Point3D(outline.MinimumValue.X - bvertical.Left, outline.MinimumValue.Y - bvertical.Bottom, 0));
			var r_bottom = mat.TransformToGCS(new Point3D(outline.MaximumValue.X + bvertical.Right, outline.MinimumValue.Y - bvertical.Bottom, 0));
			var r_top = mat.TransformToGCS(new Point3D(outline.MaximumValue.X + bvertical.Right, outline.MaximumValue.Y + bvertical.Top, 0));
			var l_top = mat.TransformToGCS(new Point3D(outline.MinimumValue.X - bvertical.Left, outline.MaximumValue.Y + bvertical.Top, 0));

			var outline_geom = new PolyLine3D(new List<ISegment3D>
			{
				new LineSegment3D(l_bottom,r_bottom),
				new LineSegment3D(r_bottom,r_top),
				new LineSegment3D(r_top,l_top),
				new LineSegment3D(l_top,l_bottom),
			});

			blok.Geometry.Outline = outline_geom;

			blok.Geometry.Move(movevec);
			// The block's thickness is the foundation block height, while its outline plane stays
			// at the shifted position.
			blok.Thickness = delka_fundbetonu;

			// Block outline points serve as collision points for the foundation and anchor
			// dimension lines.
			anchorPoints = new List<IPoint3D>();

			GeomOperation.ConvertPolylineToPointList((blok as IPlate).Geometry.Outline, anchorPoints, false, 15);

			// Box of the moved block outline in block coordinates; its minimum corner is the
			// reference for the foundation and anchor lines, and its Z is the shifted outline
			// plane.
			anchorBox = new BoundingBox3D();
			foreach (var segment in blok.Geometry.Outline.Segments)
			{
				IPoint3D  start = blok.LCS.TransformToLCS( segment.StartPoint);
				IPoint3D  end = blok.LCS.TransformToLCS (segment.EndPoint);

				anchorBox.Inflate(start);
				anchorBox.Inflate(end);
			}


			IList  <IPoint3D> extension_point = new  List<IPoint3D>();

			// For these size methods the plate size is given by edge offsets, so the chains show
			// the outline edge, the offset points and the block edges.
			if (bp.PlateSizeMethod == PlateSizeMethodTypes.BoltRowSide || bp.PlateSizeMethod == PlateSizeMethodTypes.DistanceToEdges)
			{
				var sp = bp_geometry.LCS.TransformToLCS(bp_geometry.OriginalGeometry.Outline[0].StartPoint); // pretransformujeme bodik
				sp.X += bp.OffsetLeft; // posuneme o koeficient
				var start = bp_geometry.LCS.TransformToGCS(sp); // prepocitavame do GCS
			
				var ep = bp_geometry.LCS.TransformToLCS(bp_geometry.OriginalGeometry.Outline[0].EndPoint); // pretransformujem bod
				ep.X -= bp.OffsetRight; // posunem o koeficient
				var end = bp_geometry.LCS.TransformToGCS(ep);// prepocitavame do GCS

				// A block edge is added only when that side offset is present, which keeps a
				// zero-length segment out of the chain.
				if (bvertical.Left > 0.001)
					extension_point.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));

				extension_point.Add(bp_geometry.OriginalGeometry.Outline[0].StartPoint);
				extension_point.Add(start);
				extension_point.Add(end);
				extension_point.Add(bp_geometry.OriginalGeometry.Outline[0].EndPoint);
				
				if (bvertical.Right > 0.001)
					extension_point.Add(blok.LCS.TransformToGCS(anchorBox.MaximumValue));


				var profileBoundary = GetProfileBoundary(bp_geometry, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);

				IList<IList<IPoint3D>> pointsHor = new List<IList<IPoint3D>>();

				// A single anchoring point cannot form a segment, so the anchoring chain is added
				// only when it has at least two points.
				var xValues = GetDimensionLinePointsForAnchoring(false, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary, true);
				if (xValues.Count > 1)
				{
					pointsHor.Add(xValues);
				}

				pointsHor.Add(extension_point);

				// Each inner list becomes one dimension chain: the anchoring row first when
				// present, then the edge and offset chain.
				DimLineLinearVM basic = new DimLineLinearVM(pointsHor);
				basic.LCS = bp_geometry.LCS;
				basic.OppositeSide = true;
				basic.CollisionPoints = collisionPoints;

				dataModel.AddDataElement(basic);
				cache.Add(basic);


				// Turning the plate frame by 90° about its Z axis makes this line measure along
				// the plate's local Y.
				Matrix44 LCSVert = new Matrix44(bp_geometry.LCS);
				LCSVert.Rotate(Math.PI / 2, LCSVert.AxisZ);
				// Vertical chain endpoints: the last segment's start point moved down by
				// OffsetTop, and the first segment's start point moved up by OffsetBottom, both in
				// plate coordinates.
				var spv = bp_geometry.LCS.TransformToLCS(bp_geometry.OriginalGeometry.Outline[bp_geometry.OriginalGeometry.Outline.Count - 1].StartPoint);
				spv.Y -= bp.OffsetTop;
				var startv = bp_geometry.LCS.TransformToGCS(spv);

				var epv = bp_geometry.LCS.TransformToLCS(bp_geometry.OriginalGeometry.Outline[0].StartPoint);
				epv.Y += bp.OffsetBottom;
				var endv = bp_geometry.LCS.TransformToGCS(epv);

				IList<IPoint3D> pointsVert = new List<IPoint3D>();

				if (bvertical.Bottom > 0.001)
					pointsVert.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));

				pointsVert.Add(bp_geometry.OriginalGeometry.Outline[bp_geometry.OriginalGeometry.Outline.Count - 1].StartPoint);
				pointsVert.Add(startv);
				pointsVert.Add(endv);
				pointsVert.Add(bp_geometry.OriginalGeometry.Outline[0].StartPoint);

				if (bvertical.Top > 0.001)
					pointsVert.Add(blok.LCS.TransformToGCS(anchorBox.MaximumValue));

				IList<IList<IPoint3D>> pointsVertL = new List<IList<IPoint3D>>();

				// Passing true asks for the other direction's anchoring points, which go on the
				// rotated vertical line.
				xValues = GetDimensionLinePointsForAnchoring(true, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary, true);
				if (xValues.Count > 1)
				{
					pointsVertL.Add(xValues);
				}

				pointsVertL.Add(pointsVert);


				DimLineLinearVM basic2 = new DimLineLinearVM(pointsVertL);
				basic2.DimensionPosition = 0.08;
				basic2.LCS = LCSVert;
				basic2.OppositeSide = false;
				basic2.CollisionPoints = collisionPoints;

				dataModel.AddDataElement(basic2);
				cache.Add(basic2);
			}
			else
			{

				// This branch avoids the current plate outline rather than all plates.
				List<IPoint3D> collisionPoints_inner = new List<IPoint3D>();
				GeomOperation.ConvertPolylineToPointList(bp_geometry.Geometry.Outline, collisionPoints_inner, false, 15);


				// Box of the plate outline in plate coordinates; its opposite corners give the
				// overall plate extents.
				BoundingBox3D anchorPointBox = new BoundingBox3D();
				foreach (var segment in bp_geometry.OriginalGeometry.Outline.Segments)
				{
					IPoint3D start = bp_geometry.LCS.TransformToLCS(segment.StartPoint);
					IPoint3D end = bp_geometry.LCS.TransformToLCS(segment.EndPoint);

					anchorPointBox.Inflate(start);
					anchorPointBox.Inflate(end);

					if (segment is ArcSegment3D)
					{
						anchorPointBox.Inflate(bp_geometry.LCS.TransformToLCS((segment as ArcSegment3D).IntermedPoint));
					}
				}


				IList<IPoint3D> apertures = null;

				// Only the first opening is dimensioned, reduced to the minimum and maximum
				// corners of its box.
				if (bp_geometry.OriginalGeometry.Openings.Any())
				{
					BoundingBox3D profileAperture = new BoundingBox3D();
					foreach (var segment in bp_geometry.OriginalGeometry.Openings.First().Segments)
					{
						IPoint3D start = bp_geometry.LCS.TransformToLCS(segment.StartPoint);
						IPoint3D end = bp_geometry.LCS.TransformToLCS(segment.EndPoint);

						profileAperture.Inflate(start);
						profileAperture.Inflate(end);
					}

					apertures = new List<IPoint3D>();
					apertures.Add(bp_geometry.LCS.TransformToGCS(profileAperture.MinimumValue));
					apertures.Add(bp_geometry.LCS.TransformToGCS(profileAperture.MaximumValue));
				}


				//cely
				IList<IPoint3D> pointsHor = new List<IPoint3D>();
				// Corner chain: optional block minimum, plate minimum, plate maximum, optional
				// block maximum.
				if (bvertical.Left > 0.001)
					pointsHor.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));
				pointsHor.Add(bp_geometry.LCS.TransformToGCS(anchorPointBox.MinimumValue));
				pointsHor.Add(bp_geometry.LCS.TransformToGCS(anchorPointBox.MaximumValue));

				
				if (bvertical.Right > 0.001)
					pointsHor.Add(blok.LCS.TransformToGCS(anchorBox.MaximumValue));

				Matrix44 LCS = new Matrix44(bp_geometry.LCS);
				IList<IList<IPoint3D>> pointsHor2 = new List<IList<IPoint3D>>();

				// This call passes no profile boundary, unlike the edge-offset branch.
				var xValues = GetDimensionLinePointsForAnchoring(false, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, true);
				if (xValues.Count > 1)
				{
					pointsHor2.Add(xValues);
				}

				if (apertures != null)
					pointsHor2.Add(apertures);

				pointsHor2.Add(pointsHor);


				DimLineLinearVM basic = new DimLineLinearVM(pointsHor2);
				basic.DimensionPosition = 0.08;
				basic.LCS = LCS;
				basic.OppositeSide = true;
				basic.CollisionPoints = collisionPoints_inner;

				dataModel.AddDataElement(basic);
				cache.Add(basic);


				// A frame built from the plate's Y and X axes lets the same corner, opening and
				// chain points be dimensioned in the second direction; only the frame changes.
				Matrix44 LCS2 = new Matrix44(bp_geometry.LCS.AxisY, bp_geometry.LCS.AxisX);

				IList<IList<IPoint3D>> pointsHor2Y = new List<IList<IPoint3D>>();

				xValues = GetDimensionLinePointsForAnchoring(true, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, true);
				if (xValues.Count > 1)
				{
					pointsHor2Y.Add(xValues);
				}

				if (apertures != null)
					pointsHor2Y.Add(apertures);

				pointsHor2Y.Add(pointsHor);


				DimLineLinearVM basic2 = new DimLineLinearVM(pointsHor2Y);
				basic2.DimensionPosition = 0.08;
				basic2.LCS = LCS2;
				basic2.OppositeSide = true;
				basic2.CollisionPoints = collisionPoints_inner;

				dataModel.AddDataElement(basic2);
				cache.Add(basic2);
			}

			// The foundation block gets its own lines only when at least one side offset is
			// present.
			if (bvertical.Left > 0.001 || bvertical.Right > 0.001 || bvertical.Top > 0.001 || bvertical.Bottom > 0.001)
			{
				IList<IPoint3D> pointsHor = new List<IPoint3D>();
				pointsHor.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));
				// Block height line: from the block box minimum corner straight down the block's
				// local Z by FoundationBlockHeight.
				pointsHor.Add(blok.LCS.TransformToGCS(new Point3D(anchorBox.MinimumValue.X, anchorBox.MinimumValue.Y, anchorBox.MinimumValue.Z - bp.FoundationBlockHeight)));

				Matrix44 LCSHor = new Matrix44(blok.LCS.AxisZ, blok.LCS.AxisX);

				IList<IList<IPoint3D>> pointsHorL = new List<IList<IPoint3D>>();
				pointsHorL.Add(pointsHor);

				DimLineLinearVM basic = new DimLineLinearVM(pointsHorL);
				basic.DimensionPosition = 0.08;
				basic.LCS = LCSHor;
				basic.OppositeSide = true;
				basic.CollisionPoints = anchorPoints;

				dataModel.AddDataElement(basic);
				cache.Add(basic);


				// Called with false as the last argument here, unlike the plate-edge chains above.
				var profileBoundary = GetProfileBoundary(bp_geometry, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);

				// Any() is enough because the block's minimum and maximum are added at both ends,
				// so even one anchoring point yields two segments.
				var xValues = GetDimensionLinePointsForAnchoring(false, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary, false);
				if (xValues.Any())
				{
					IList<IPoint3D> pointsHor2 = new List<IPoint3D>();
					pointsHor2.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));
					foreach (var item in xValues)
					{
						pointsHor2.Add(item);
					}
					pointsHor2.Add(blok.LCS.TransformToGCS(anchorBox.MaximumValue));

					List<IList<IPoint3D>> pointsHorL2 = new List<IList<IPoint3D>>();
					pointsHorL2.Add(pointsHor2);

					DimLineLinearVM basic2 = new DimLineLinearVM(pointsHorL2);
					basic2.DimensionPosition = 0.08;
					basic2.LCS = bp_geometry.LCS;
					basic2.OppositeSide = false;
					basic2.CollisionPoints = anchorPoints;

					dataModel.AddDataElement(basic2);
					cache.Add(basic2);
				}

				var yValues = GetDimensionLinePointsForAnchoring(true, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary, false);
				if (yValues.Any())
				{
					// This frame is built from the negated plate Y axis and the X axis and carries
					// the anchor positions for the second direction.
					Matrix44 LCSV2 = new Matrix44(-bp_geometry.LCS.AxisY, bp_geometry.LCS.AxisX);

					IList<IPoint3D> pointsVert = new List<IPoint3D>();
					pointsVert.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));
					foreach (var item in yValues)
					{
						pointsVert.Add(item);
					}
					pointsVert.Add(blok.LCS.TransformToGCS(anchorBox.MaximumValue));

					List<IList<IPoint3D>> pointsVertL = new List<IList<IPoint3D>>();
					pointsVertL.Add(pointsVert);

					DimLineLinearVM basic3 = new DimLineLinearVM(pointsVertL);
					basic3.DimensionPosition = 0.08;
					basic3.LCS = LCSV2;
					basic3.OppositeSide = false;
					basic3.CollisionPoints = anchorPoints;

					dataModel.AddDataElement(basic3);
					cache.Add(basic3);
				}
			}

		// The boundary is computed again because the earlier values are scoped inside the
		// branches.
		var profileBoundary2 = GetProfileBoundary(bp_geometry, bp.OffsetLeft, bp.OffsetRight, bp.OffsetTop, bp.OffsetBottom);

			var xValues2 = GetDimensionLinePointsForAnchoring(false, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary2, false);
			var yValues2 = GetDimensionLinePointsForAnchoring(true, bp_geometry, bp.PlateSizeMethod, bp.Fastening, conBeam, profileBoundary2, false);

			
			Matrix44 anchorLCS = new Matrix44(blok.LCS.AxisZ, blok.LCS.AxisX);
			// The anchor length line is drawn when anchoring points exist in either direction,
			// whether or not the block has offsets.
			if (xValues2.Any() || yValues2.Any())
			{
				IList<IPoint3D> anchorTotalY = new List<IPoint3D>();
				anchorTotalY.Add(blok.LCS.TransformToGCS(anchorBox.MinimumValue));
				// Starts at the block box minimum corner and runs bp.Fastening.AnchorLength down
				// the block's local Z.
				anchorTotalY.Add(blok.LCS.TransformToGCS(new Point3D(anchorBox.MinimumValue.X, anchorBox.MinimumValue.Y, anchorBox.MinimumValue.Z - bp.Fastening.AnchorLength)));

				List<IList<IPoint3D>> pointsAnchorTotalY = new List<IList<IPoint3D>>();
				pointsAnchorTotalY.Add(anchorTotalY);

				DimLineLinearVM anchorTotalYD = new DimLineLinearVM(pointsAnchorTotalY);
				anchorTotalYD.DimensionPosition = 0.08;
				anchorTotalYD.LCS = anchorLCS;
				anchorTotalYD.OppositeSide = false;
				anchorTotalYD.CollisionPoints = anchorPoints;

				dataModel.AddDataElement(anchorTotalYD);
				cache.Add(anchorTotalYD);
			}
		}
	}
}
