/*
 * Checks the parameters for a contact, beam or anchor fastener grid on a set of connected plates,
 * builds the grid's coordinate system and has the model factory create the grid. Execute first
 * validates the plates and sorts them by X. It runs the checks for the chosen fastener type, then
 * derives a matrix either from an explicit coordinate system or from the plate planes and a
 * reference member. For anchors it creates or reuses a concrete block, links the grid to it and a
 * base plate, and sets up shear force transfer through ConfigureShearIron. When shear check with a
 * profile name is chosen, AddShearIronBeam adds a shear iron member and welds its plates to the
 * base plate.
 */
using CI;
using CI.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Wrapper;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Runtime.InteropServices;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// ConnectorGridCommand
  /// </summary>
	[Guid("484CA5B7-3B1D-47E0-AF63-B4D37A508A9D")]
	public class ConnectorGridCommand : ConnectionCommandBase
	{
    /// <summary>
    /// ContactPlateDistanceLimit 2 mm
    /// </summary>
    public const double ContactPlateDistanceLimit = 0.002;

    /// <summary>
    /// Execute rejects any plate whose assembly is a connected beam with this cross-section type.
    /// </summary>
    private const CrossSectionType UnsupportedCrossSectionType = (CrossSectionType)108;

    /// <summary>
    /// AddShearIronBeam tests this bit against a child plate's ItemType to choose the top-plate
    /// weld data over the end-plate weld data.
    /// </summary>
    private const int TopPlateFlag = 4;

    /// <summary>
    /// Constructor
    /// </summary>
    public ConnectorGridCommand() { }

    /// <inheritdoc />
    public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
    {
      // Delegates to the static Execute so the same logic can run without an instance.
      return Execute(context, param, model);
    }
    
    /// <summary>
    /// Run command
    /// </summary>
    /// <param name="context">Instance of IScriptExecutionContext</param>
    /// <param name="param">Instance of Param</param>
    /// <param name="model">Instance of IConnectionModel</param>
    /// <returns>Instance of IFastenerGrid</returns>
    public static IFastenerGrid Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
      // Any param that does not implement IConnectorGridParam, including null, raises WrongParam.
      var defByCoordSys = param as IConnectorGridParam;
      if (defByCoordSys == null)
        throw new Exception(ConnectionConst.WrongParam);

      // A null list or any null entry is rejected here, before Distinct, so the geometry steps
      // below never get a null plate.
      if (defByCoordSys.ConnectedPlates == null || defByCoordSys.ConnectedPlates.Any(x => x == null))
        throw new Exception(ConnectionConst.NotExistBasePlate);

      // Duplicate references are removed before counting, so a beam fastener that lists the same
      // plate twice has Length 1 and fails the next check.
      var plates = defByCoordSys.ConnectedPlates.Distinct().ToArray();
      if ((defByCoordSys.FastenerType != Fastener.Beam && plates.Length < 1) ||
        (defByCoordSys.FastenerType == Fastener.Beam && plates.Length < 2))
        throw new Exception(ConnectionConst.NotExistBasePlate);

      // The null-conditional lets plates whose assembly is not a connected beam pass this test.
      if (Array.Exists(plates, x => (x.Assembly as IConnectedBeam)?.CrossSection.CrossSectionType == UnsupportedCrossSectionType))
        throw new Exception(ConnectionConst.NotSupportedCrossSection);
			
			// beamPlate is the first plate in the given order, not in sorted order, and its plane
			// and LCS anchor the origin and X/Y axes later on.
			var beamPlate = plates[0];

      // Holds (double, plate) pairs in the order GetPlatesSortedByX returns, and only Item2 is
      // used below; firstPlate and lastPlate are the two ends of this order.
      var listPlate = plates.GetPlatesSortedByX();

			var firstPlate = listPlate[0];
			var lastPlate = listPlate[listPlate.Count - 1];

      Matrix44 matrix;

      // For contact grids, each pair of neighbours in sorted order must lie within
      // ContactPlateDistanceLimit of each other.
      if (defByCoordSys.FastenerType == Fastener.Contact)
      {
        for (int i = 1; i < listPlate.Count; i++)
        {
          var p1 = listPlate[i - 1].Item2;
          var p2 = listPlate[i].Item2;

          // Both regions are expressed in p1's coordinate system so their difference is taken in
          // one plane.
          var r1 = GeomOperation.ConvertTo2D(p1.Region, p1.CoordSystem);
          var r2 = GeomOperation.ConvertTo2D(p2.Region, p1.CoordSystem);
          // If p1 minus p2 leaves an outline with positive area, its first vertex is the measuring
          // point; otherwise a point on p1's plane is used.
          var halfWebs = r1.GetDiferenceAsRegion(r2, 5d, 1e+08, false).Outlines.ToArray();

          MediaPoint3D outSideWebCenter;
          if (halfWebs.Length != 0 && halfWebs[0].Area > 0)
          {
            var webPoint = halfWebs[0][0];
            outSideWebCenter = p1.CoordSystem.LocalToGlobal(new MediaPoint3D(webPoint.X, webPoint.Y, 0));
          }
          else
          {
            outSideWebCenter = p1.Plane.PointOnPlane;
          }

          // The gap is the plane distance less half of both thicknesses: with a 0.012 distance and
          // plates of 0.010 and 0.012 the gap is 0.012 − 0.011 = 0.001, which passes; a 0.015
          // distance gives 0.004 and throws.
          var distance = Math.Abs(p2.Plane.DistanceTo(ref outSideWebCenter));
          distance -= (p1.Thickness + p2.Thickness) / 2;
          if (distance > ContactPlateDistanceLimit)
          {
            throw new Exception(ConnectionConst.HorPlatesTooFarMsg(ContactPlateDistanceLimit.PLFormat(System.Globalization.CultureInfo.CurrentCulture), 0.0.PLFormat(System.Globalization.CultureInfo.CurrentCulture)));
          }
        }
      }
      // beam
      else if (defByCoordSys.FastenerType == Fastener.Beam)
      {
        if (listPlate.Count < 2)
          throw new Exception(ConnectionConst.BeamWrongOrder);

        // For beam grids, every plate's local Z must be parallel or antiparallel to beamPlate's,
        // with |dot| within 0.01 of 1; a 5° tilt gives 0.996 and passes, a 10° tilt gives 0.985
        // and throws.
        var firstDirection = beamPlate.LCS.AxisZ;
        for (int i = 1; i < plates.Length; i++)
        {
          if (!Math.Abs(Vector3D.DotProduct(firstDirection, plates[i].LCS.AxisZ)).IsEqual(1, 0.01))
            throw new Exception(ConnectionConst.PlatesNotParallel);
        }
      }
      // anchor
      else if (defByCoordSys.FastenerType == Fastener.Anchor)
      {
        // For anchors the reference plate is Plate, else PlateBody; if neither is set and the
        // existing block is a ConcreteBlock, the nearest plate and the block's side code are used.
        var refPlate = defByCoordSys.Plate ?? defByCoordSys.PlateBody;
        var side = defByCoordSys.PlateSide;
        if (refPlate == null)
        {
          var cb = defByCoordSys.ExistingBlock as ConcreteBlock;
          if (cb != null)
          {
            refPlate = GetNearestPlate(defByCoordSys.ExistingBlock, plates, model);
            side = cb.GetPlateSideCode();
          }
        }

        if (refPlate != null)
        {
          // signed distance of the outer plates from the reference plate
          var refPoint = firstPlate.Item2.Plane.PointOnPlane;
          // The sign of the first plate's distance from the reference plane gives the stacking
          // direction; if the first plate lies in that plane, the last plate is measured instead
          // with the sign flipped.
          var distanceBeamToCb = refPlate.Plane.DistanceTo(ref refPoint);
          if (distanceBeamToCb.IsZero(1e-09))
          {
            refPoint = lastPlate.Item2.Plane.PointOnPlane;
            distanceBeamToCb = -refPlate.Plane.DistanceTo(ref refPoint);
          }

          // test which plate is ref
          if (!(side == PlateSideCode.LowerSide ? distanceBeamToCb >= 0 : distanceBeamToCb < 0))
          {
            listPlate.Reverse();
            firstPlate = listPlate[0];
          }
        }
      }

      if (defByCoordSys.DefinedBy == DefinedBy.CoordSys)
      {
        // The coordinate system is read as twelve numbers: origin, then the X, Y and Z axes, three
        // components each.
        var coordinates = defByCoordSys.CoordSystem.ToArray();
        var origin = new MediaPoint3D(coordinates[0], coordinates[1], coordinates[2]);
        var axisX = new Vector3D(coordinates[3], coordinates[4], coordinates[5]);
        var axisY = new Vector3D(coordinates[6], coordinates[7], coordinates[8]);
        var axisZ = new Vector3D(coordinates[9], coordinates[10], coordinates[11]);
        // The given origin is moved along beamPlate's normal onto its plane, so the grid always
        // starts on that plate.
        origin = beamPlate.Plane.GetIntersection(origin, beamPlate.Plane.NormalVector);
        matrix = new Matrix44(origin, axisX, axisY, axisZ);
      }
      else
      {
        var firstPlane = firstPlate.Item2.Plane;
        // Z is the direction from the last plate's plane to the first plate's, found by projecting
        // a point of the first plane onto the last along the first normal; with a single plate the
        // two points coincide and the first plane's normal is used.
        var projected = lastPlate.Item2.Plane.GetIntersection(firstPlane.PointOnPlane, firstPlane.NormalVector);
        MediaVector3D direction = firstPlane.PointOnPlane - projected;
        if (direction.Length.IsZero(1e-09))
        {
          direction = firstPlane.NormalVector;
        }
        else
        {
          direction.Normalize();
        }

        // Only the axes are set here; the origin is set below once it is known.
        matrix = new Matrix44(beamPlate.LCS.AxisX, beamPlate.LCS.AxisY, direction.ToVector3D());

        MediaPoint3D origin;
        var referenceMember = defByCoordSys.ReferenceMember;
        // When anchored on a member, the origin is beamPlate's LCS origin if there is no reference
        // member; otherwise the member's reference point is used, moved back by half its length
        // along its line for beam-X or node members, then projected onto beamPlate's plane.
        if (defByCoordSys.Fastening.IsAnchorOnMember)
        {
          if (referenceMember == null)
          {
            origin = beamPlate.LCS.Origin.ToMediaPoint();
          }
          else
          {
            var memberPoint = referenceMember.ReferencePoint.ToMediaPoint();
            if (referenceMember.IsBeamX() || referenceMember.IsNode())
            {
              var line = referenceMember.Line;
              var properties = referenceMember.Definition as IBeamProperties;
              memberPoint = memberPoint + -0.5 * properties.Length * line.Direction;
            }

            origin = beamPlate.Plane.GetIntersection(memberPoint, beamPlate.Plane.NormalVector);
          }
        }
        else if (referenceMember == null)
        {
          origin = beamPlate.LCS.Origin.ToMediaPoint();
        }
        else
        {
          MediaPoint3D memberPoint;
          // A non-node beam-X reference member uses the connection point origin; other members use
          // their nearest point to their own line origin, projected onto that line.
          if (!referenceMember.IsNode() && referenceMember.IsBeamX())
          {
            memberPoint = context.ConnectionPointLCS.Origin.ToMediaPoint();
          }
          else
          {
            var line = referenceMember.Line;
            memberPoint = GeomOperation.ProjectToLine(referenceMember.GetNearestPoint(line.Point), ref line);
          }

          origin = beamPlate.Plane.GetIntersection(memberPoint, beamPlate.Plane.NormalVector);
        }

        // The origin is finally moved along Z onto the first plate's plane, which for anchors may
        // be the end chosen by the reversal above.
        origin = firstPlate.Item2.Plane.GetIntersection(origin, direction);
        matrix.SetOrigin(origin);
      }

      if (defByCoordSys.FastenerType == Fastener.Contact)
      {
        (defByCoordSys.Fastening as FasteningParamWrp).SetEndPlate(ConnectionConst.EmptyEndPlate);
      }

      // The grid receives the plates in listPlate order, so any reversal done for anchors carries
      // into the grid.
      var gridParam = new ConnectorGridParam(listPlate.Select(x => x.Item2), defByCoordSys.Fastening);

			// The matrix is replaced by the projected transform, which is cast back to Matrix44.
			matrix = GeometryExtension.GetProjectionTransformOrForAnchorsUseOfCoord(
        defByCoordSys.Fastening, 
        defByCoordSys.FastenerType, 
        gridParam.ConnectedPlates.ToArray(), 
        beamPlate, 
        matrix) as Matrix44;

			if (defByCoordSys.BlockType != ItemType.None)
			{
				var modelPlateBody = defByCoordSys.Plate ?? defByCoordSys.PlateBody;
				var modelSideCode = defByCoordSys.PlateSide == PlateSideCode.LowerSide ? PlateSideCode.LowerSide : PlateSideCode.UpperSide;
				// A new block is built from NewConcreteBlock against the model plate;
				// CreateConcreteBlock returns null without a plate, and so does an absent existing
				// block, and both lead to RefPlateNotExist.
				var cb = defByCoordSys.BlockType == ItemType.New ? CreateConcreteBlock(context, defByCoordSys.NewConcreteBlock, modelPlateBody, modelSideCode, model) : defByCoordSys.ExistingBlock;
				if (cb == null)
					throw new Exception(ConnectionConst.RefPlateNotExist);
				// The grid's Z points opposite to the block's Z.
				matrix.AxisZ = cb.CoordSystem.AxisZ * -1d;
				
				// With more than one plate, the origin is moved to the outer plate farther from
				// the block's reference plane.
				if (listPlate.Count > 1)
					matrix.Origin = GetGridOrigin(listPlate, cb.CoordSystem.AxisZ, matrix.Origin);

				// The grid is created as an anchor grid whatever FastenerType says, and is then
				// linked to the block.
				var tmpAnchorGroup = model.Factory.CreateFastenersGrid(context, gridParam, matrix, Fastener.Anchor, default) as IAnchorGrid;
        tmpAnchorGroup.ConcreteBlock = cb;
        // The base plate is the model plate if one is given, otherwise the plate GetNearestPlate
        // finds next to the block.
        var firstPlateOnGroup = modelPlateBody;
        if (modelPlateBody == null)
        {
          firstPlateOnGroup = GetNearestPlate(cb, gridParam.ConnectedPlates, model);
        }

        tmpAnchorGroup.BasePlate = firstPlateOnGroup; 
        // This runs before the ShearForceTransfer test because ConfigureShearIron is what sets
        // that value.
        ConfigureShearIron(tmpAnchorGroup, defByCoordSys.NewConcreteBlock, defByCoordSys.BlockType, context, model);

        if (tmpAnchorGroup.ShearForceTransfer == ShearForceTransferMethods.Shearcheck)
        {
          if (!string.IsNullOrEmpty(defByCoordSys.NewConcreteBlock.ShearIronCssName))
          {
            AddShearIronBeam(context, model, firstPlateOnGroup, cb, defByCoordSys.WeldTopPlate, defByCoordSys.WeldEndPlate, defByCoordSys.NewConcreteBlock);
          }
        }
			}
			// contact or beam
			else
			{
				// Contact and beam grids are created with the requested type, and the returned
				// object is not kept.
				model.Factory.CreateFastenersGrid(context, gridParam, matrix, defByCoordSys.FastenerType, default);
			}

      return null;
		}

		/// <summary>
		/// Gets the origin of the grid projected to the outer plate which is farther from the plane given by the origin and the normal.
		/// </summary>
		/// <param name="sortedPlates">Plates sorted by X</param>
		/// <param name="normal">Normal of the reference plane</param>
		/// <param name="origin">Current origin of the grid</param>
		/// <returns>New origin</returns>
		private static IPoint3D GetGridOrigin(List<Tuple<double, IPlate>> sortedPlates, Vector3D normal, IPoint3D origin)
		{
			// Builds a plane through the current origin with the given normal, measures the
			// distance of both end plates from it, and projects the origin along the normal onto
			// the plate that lies farther away; on a tie the first plate is used.
			var firstItem = sortedPlates[0];
			var lastItem = sortedPlates[sortedPlates.Count - 1];

			var plane = new Plane3D(origin.ToMediaPoint(), normal.ToMediaVector());

			var p1 = firstItem.Item2.Plane.PointOnPlane;
			var distance = plane.GetPointDistance(ref p1);

			var p2 = lastItem.Item2.Plane.PointOnPlane;
			if (plane.GetPointDistance(ref p2) > distance)
			{
				firstItem = lastItem;
			}

			return firstItem.Item2.Plane.GetIntersection(plane.PointOnPlane, plane.NormalVector).ToIPoint3D();
		}

		private static IPlate GetNearestPlate(IConcreteBlock cb, IEnumerable<IPlate> plates, IConnectionModel model)
		{

			// Looks for the first anchor grid in the model tied to this block instance; its parent
			// plate is the plate the block was built against, and without such a grid the result
			// is null.
			var anchorGrid = model.Parts.Values.OfType<IAnchorGrid>().FirstOrDefault(x => x.ConcreteBlock == cb);
			var webCreator = anchorGrid?.Parent;

			if (webCreator != null)
			{
				// If that parent plate is one of the candidates, it is returned directly.
				if (plates.Contains(webCreator))
				{
					return webCreator;
				}
				else
				{
					// Otherwise the parent's mid-plane is shifted by half its thickness toward the
					// side where the block outline starts, and a candidate matches when its upper
					// or lower face lies on that shifted plane within a quarter thickness and its
					// mid-plane point is on the other side; for a 0.020 plate the shift is 0.010
					// and the tolerance 0.005.
					var startPoint = anchorGrid.ConcreteBlock.Geometry.Outline.GetSegment(0).StartPoint;
					var side = Math.Sign(GeomOperation.GetDistance(webCreator.Plane, startPoint));
					var origin = webCreator.Plane.PointOnPlane + side * webCreator.Plane.NormalVector * webCreator.Thickness / 2d;
					var tolerance = webCreator.Thickness / 4d;
					var plane = new Plane3D(origin, webCreator.Plane.NormalVector);

					return plates.FirstOrDefault(x =>
					{
						var point = x.Plane.PointOnPlane;
						int plateSide = Math.Sign(plane.GetPointDistance(ref point));
						if (x.UpperPlane.DistanceTo(ref origin).IsZero(tolerance))
						{
							return plateSide != side;
						}

						return x.LowerPlane.DistanceTo(ref origin).IsZero(tolerance) && plateSide != side;
					});
				}
			}
			return null;
		}

    internal static IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context, IConcreteBlockParam concreteBlock, IPlate plate, PlateSideCode plateSide, IConnectionModel model)
    {
      // Without a plate there is nothing to size or place the block against, so null is returned.
      if (plate == null) return null;
      // create concrete block
      IConcreteBlock cb = model.Factory.CreateConcreteBlock(context);
      (cb as ConcreteBlock).SetPlateSide(plateSide);
      cb.Set(concreteBlock.MatConcreteName);

      Offset offset = concreteBlock.PlateOffset.GetOffset();
      cb.SetPlateOffset(offset);

			if (!string.IsNullOrEmpty(concreteBlock.MatConcreteName))
      {
        var cC = context.GetMaterialByName(concreteBlock.MatConcreteName, MaterialType.Concrete) as GALVENO.StructModel.Libraries.Material.IMatConcrete;
        cb.Material = cC;
      }

      // The footprint is the bounding box of the plate outline in plate coordinates.
      Rect rect = GeomOperation.ConvertTo2D(plate.Region.Outline, plate.LCS).Bounds;
      IConnectedBeam connectedBeam = plate.Assembly as IConnectedBeam;
      if (connectedBeam != null && !connectedBeam.IsNode())
      {
        // For a non-node beam with segment parameters the width becomes the segment length, and a
        // beam-X also moves its left edge to (Right − Length)/2; with Right 0.4 and Length 0.6 the
        // footprint spans −0.1 to 0.5.
        if (connectedBeam.Parameters is ICreateSegmentParam segment)
        {
          if (connectedBeam.IsBeamX())
          {
            var newLeft = (rect.Right - segment.Length) / 2d;
            Point oldLeft = rect.Location;
            rect.Location = new Point(newLeft, oldLeft.Y);
          }
          rect.Width = segment.Length;
        }
      }

      // The offsets enlarge the box outward: left and bottom move the lower corner, right and top
      // move the upper corner.
      rect = new Rect(rect.Location - new Vector(offset.Left, offset.Bottom), rect.BottomRight + new Vector(offset.Right, offset.Top));

      // create polygon
      Polygon2D polygon = new Polygon2D(5);
      polygon.Add(rect.BottomRight);
      polygon.Add(rect.BottomLeft);
      polygon.Add(rect.TopLeft);
      polygon.Add(rect.TopRight);
      polygon.Add(rect.BottomRight);
      IPolyLine3D polyLine = GeometryTools.ToPolyLine3D(polygon, plate.LCS);
      
      // locate prism
      int sign = plateSide == PlateSideCode.UpperSide ? 1 : -1;
      // The outline is moved along the plate normal by half the plate thickness plus any contact
      // layer, up for the upper side and down otherwise; a 0.020 plate with a 0.030 layer gives
      // 0.040.
      MediaVector3D v = plate.Plane.NormalVector * sign * (plate.Thickness / 2d + (concreteBlock.BasePlateContact != BasePlateContactType.None ? concreteBlock.BasePlateContactThickness : 0));
      polyLine.Translate(v);

      // set polygon to cb
      Region3D region = new Region3D();
      region.Outline = polyLine;
      cb.Geometry = region;

      // The block LCS starts as a copy of the plate LCS, is turned 180° about X for the upper side
      // so its Z flips, and is moved by the same vector as the outline.
      cb.LCS = new Matrix44(plate.LCS);

      if (plateSide == PlateSideCode.UpperSide)
      {
        cb.LCS.Rotate(Math.PI, cb.LCS.AxisX);
      }

      cb.LCS.Origin = GeomOperation.Add(cb.LCS.Origin, v.ToVector3D());

      return cb;
    }

    internal static void AddShearIronBeam(
      IScriptExecutionContext context, 
      IConnectionModel model, 
      IPlate plate,
      IConcreteBlock cb,
      IWeldDataParam weldTopPlate,
      IWeldDataParam weldEndPlate,
      IConcreteBlockParam concreteBlock)
    {
      // Create shear iron member
      var length = concreteBlock.ShearIronLength;
      // A negative shear iron length is clamped to zero.
      var fastener = new AddedMemberParam
      {
        Length = Math.Max(0d, length),
        Offset1 = 0d,
      };

      // The member's X follows the block's Z, while Y and Z are the plate's X and Y reversed.
      var axes = new Matrix44(cb.LCS.AxisZ, -plate.LCS.AxisX, -plate.LCS.AxisY);

      fastener.Profile = concreteBlock.ShearIronCssName;
      fastener.Position = PositionCode.Custom;
      // The member offset runs from the connection point origin to the plate origin plus half the
      // plate thickness along the member X.
      var offset = (plate.LCS.Origin.ToMediaPoint() - context.ConnectionPointLCS.Origin.ToMediaPoint()) + 0.5 * plate.Thickness * axes.AxisX.ToMediaVector();
      var point = concreteBlock.ShearIronPosition.ToMediaPoint();
      var transform = new Matrix44(plate.LCS);
      // The origin is cleared so the transform only rotates ShearIronPosition from plate axes to
      // global axes before it is added to the offset.
      transform.SetOrigin(default(MediaPoint3D));

      var globalPoint = transform.TransformToGCS(point);
      fastener.OffsetX = offset.X + globalPoint.X;
      fastener.OffsetY = offset.Y + globalPoint.Y;
      fastener.OffsetZ = offset.Z + globalPoint.Z;
      fastener.Material = context.DefaultMaterial;
      fastener.PointDefinitionType = PlacementDefinitionType.Lcs;
      fastener.AxisXx = axes.AxisX.X;
      fastener.AxisXy = axes.AxisX.Y;
      fastener.AxisXz = axes.AxisX.Z;
      fastener.AxisYx = axes.AxisY.X;
      fastener.AxisYy = axes.AxisY.Y;
      fastener.AxisYz = axes.AxisY.Z;
      fastener.AxisZx = axes.AxisZ.X;
      fastener.AxisZy = axes.AxisZ.Y;
      fastener.AxisZz = axes.AxisZ.Z;
      fastener.Offset = concreteBlock.ShearIronOffset;

      var connectedBeam = ConnectedBeamExtension.CreateBeamFromFeParams(context, fastener, model);
      // A member whose origin IsRotatedOrigin reports as rotated is rejected with BadConector.
      BeamTypeCheck(connectedBeam);

      IConnectedBeam tmpBeam = connectedBeam;
      // The ShearIron flag is added with OR, so any beam type bits already set are kept.
      tmpBeam.BeamType |= BeamType.ShearIron;

      // Each child plate is welded to the base plate with top-plate or end-plate weld data, and
      // only when that data exists and its end weld type is not None.
      foreach (var startPlate in connectedBeam.Children.Items)
      {
        IWeldDataParam wdp = null;
        if (((int)startPlate.ItemType & TopPlateFlag) > 0)
        {
          wdp = weldTopPlate;
        }
        else
        {
          wdp = weldEndPlate;
        }
        if (wdp != null)
        {
          if (wdp.WeldTypeAtEnd != WeldTypeCode.None)
          {
            WeldTools.CreateWeldCopy(context, model, startPlate, plate, wdp, null, false);
          }
        }
      }
    }

    private static void BeamTypeCheck(IConnectedBeam cb)
    {
      // A null beam gives null here and passes without an exception.
      bool? isRotated = cb?.IsRotatedOrigin();
      if (isRotated == true)
      {
        throw new Exception(string.Format(ConnectionConst.BadConector));
      }
    }

    /// <summary>
    /// ConfigureShearIron
    /// </summary>
    /// <param name="anchorGrid">anchorGrid</param>
    /// <param name="concreteBlock">concreteBlock</param>
    /// <param name="itemType">itemType</param>
    /// <param name="context">context</param>
    /// <param name="model">model</param>
    internal static void ConfigureShearIron(IAnchorGrid anchorGrid, IConcreteBlockParam concreteBlock, ItemType itemType, IScriptExecutionContext context, IConnectionModel model)
    {
      // For a new block, contact layer, shear force transfer and shear iron come from the block
      // parameters, and the shear iron is set only for shear check with a profile name.
      if (itemType == ItemType.New)
      {
        if (concreteBlock.BasePlateContact != BasePlateContactType.None)
        {
          anchorGrid.BasePlateContact = new BasePlateContact
          {
            Height = concreteBlock.BasePlateContactThickness,
            ContactType = concreteBlock.BasePlateContact,
          };
        }

        anchorGrid.ShearForceTransfer = concreteBlock.ShearForceTransfer;

        if (concreteBlock.ShearForceTransfer == ShearForceTransferMethods.Shearcheck)
        {
          if (!string.IsNullOrEmpty(concreteBlock.ShearIronCssName))
          {
            anchorGrid.ShearIron = new ShearIron
            {
              Lcs = context.GetMinLcsFromDb(concreteBlock.ShearIronCssName, string.Empty),
              Length = concreteBlock.ShearIronLength,
              Position = concreteBlock.ShearIronPosition,
              Offset = concreteBlock.ShearIronOffset
            };
            return;
          }
        }
      }
      else
      {
        // For an existing block the settings are copied from the first anchor grid in the model
        // that uses the same block instance; if none is found, anchorGrid is left unchanged.
        var tmpAnchorGrid = model.Parts.Values
          .OfType<IAnchorGrid>().FirstOrDefault(x => x.ConcreteBlock == anchorGrid.ConcreteBlock);

        if (tmpAnchorGrid != null)
        {
          anchorGrid.ShearForceTransfer = tmpAnchorGrid.ShearForceTransfer;
          if (tmpAnchorGrid.BasePlateContact != null)
          {
            anchorGrid.BasePlateContact = tmpAnchorGrid.BasePlateContact;
          }
        }
      }
    }
  }
}
