/*
 * Checks a fastener grid request, orders the intersected plates into a stack, builds the grid's
 * local coordinate system and has the model factory create the grid. Execute first checks the
 * parameter wrapper and the plate list. It then runs a check for the fastener type: the contact
 * gap, weld normal alignment or anchor stacking direction. Next it builds a Matrix44, either from
 * explicit coordinates or from the plate stack and an optional reference beam. When a concrete
 * block is involved, the origin and Z axis are taken again from the block, and an anchor grid is
 * created and configured through the helpers below. Those helpers resolve the anchor plate, build
 * new blocks and add shear iron members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using CI;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Wrapper;
using PrideZa.ConDesignProposer.Common;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Class FastenerGridCommand.
  /// </summary>
  [Guid("A66FD6A7-30BA-4DB3-AF5B-411778EAC98B")]
  public class FastenerGridCommand : ConnectionCommandBase
  {
    /// <summary>
    /// Defines contact plate distance limit.
    /// </summary>
    /// <remarks>If distance is higher an exception is thrown.</remarks>
    public const double ContactPlateDistanceLimit = 0.002;

    /// <summary>
    /// Joins the converted limit and the converted zero value with one space to form the detail
    /// text of the contact-gap exception.
    /// </summary>
    private const string ContactDistanceDetailFormat = "{0} {1}";

    /// <summary>
    /// Passed as the converter parameter when the zero value of the contact-gap message is
    /// formatted.
    /// </summary>
    private const string ContactDistanceUnitParameter = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="FastenerGridCommand"/> class.
    /// </summary>
    public FastenerGridCommand()
    {
    }

    /// <inheritdoc/>
    public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
    {
      // Delegates to the static Execute; the instance holds no state of its own.
      return FastenerGridCommand.Execute(context, param, model);
    }

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="context">The script execution context.</param>
    /// <param name="param">The command parameters.</param>
    /// <param name="model">The connection model.</param>
    public static IFastenerGrid Execute(IScriptExecutionContext context, object param, IConnectionModel model)
    {
      // Only the CoordSys branch assigns the explicit axes; the other branch takes origin and axes
      // from plate geometry.
      Point3D fastenerOrigin = default(Point3D);
      CI.Geometry3D.Vector3D lcsX = default(CI.Geometry3D.Vector3D);
      CI.Geometry3D.Vector3D lcsY = default(CI.Geometry3D.Vector3D);
      CI.Geometry3D.Vector3D lcsZ = default(CI.Geometry3D.Vector3D);

      // set param
      IConnectorGridParam wrp = param as IConnectorGridParam;
      // A parameter object that does not implement IConnectorGridParam is rejected before the
      // model is touched.
      if (wrp == null)
      {
        throw new ConnectionScriptException(Resources.Messages.InvalidCommandArg);
      }

      // checks
      if (wrp.IntersectedPlates == null || wrp.IntersectedPlates.Any(p => p == null))
      {
        // A missing list and a null entry both fail with the same message as too few plates.
        throw new ConnectionArgumentException(Resources.Messages.FastenerGridInvalidConnectedElement);
      }

      // Duplicates are removed first, so a plate listed twice counts once. Welds need at least two
      // distinct plates; every other type needs at least one. Example: [A, A] for a weld reduces
      // to one plate and throws.
      IPlate[] intersectedElements = wrp.IntersectedPlates.Distinct().ToArray();
      if ((wrp.FastenerType != Fastener.Weld && intersectedElements.Length < 1) || (wrp.FastenerType == Fastener.Weld && intersectedElements.Length < 2))
      {
        throw new ConnectionArgumentException(Resources.Messages.FastenerGridInvalidConnectedElement);
      }

      if (Array.Exists(intersectedElements, p => (p.Parent as IConnectedBeam)?.Section.CrossSectionType == CrossSectionType.SteelI))
      {
        throw new ConnectionArgumentException(Resources.Messages.FastenerGridNotOnIBeam);
      }

      // The first distinct plate in the caller's order is the base plate. It supplies the X/Y axes
      // and the plane onto which the origin is projected. It need not be the first entry of the
      // sorted list.
      IPlate plateBase = intersectedElements[0];

      // The list holds (key, plate) pairs. Its first and last entries are used as the two ends of
      // the stack for direction and origin.
      List<Tuple<double, IPlate>> orderedPlates = intersectedElements.CreateSortedPlateList();
      var orderedPlate = orderedPlates[0];
      var orderedPlate2 = orderedPlates[orderedPlates.Count - 1];

      Matrix44 matrix44;
      ConnectorGridParam connectorGridParams;

      if (wrp.FastenerType == Fastener.Contact)
      {
        // Each adjacent pair is checked. A point of the first plate that lies outside the second
        // plate's region (both taken in the first plate's local frame) is measured against the
        // second plate's plane. If the difference is empty or has zero area, the first plate's
        // plane point is used instead.
        for (int i = 1; i < orderedPlates.Count; i++)
        {
          IPlate plate = orderedPlates[i - 1].Item2;
          IPlate plate2 = orderedPlates[i].Item2;

          IRegion2D regionOverlap = GeomOperation.ToLocalRegion(plate.Region, plate.GlobalMatrix);
          IRegion2D region2Overlap = GeomOperation.ToLocalRegion(plate2.Region, plate.GlobalMatrix);

          IPolygon2D[] intersectedElement =
            regionOverlap.Subtract(region2Overlap, 5, 100000000, false).Polygons.ToArray();
          Point3D point3d;

          if (intersectedElement.Length != 0 && intersectedElement[0].GetArea() > 0)
          {
            Point pointInside = intersectedElement[0].GetPoint(0);
            point3d = plate.GlobalMatrix.TransformToGCS(new Point3D(pointInside.X, pointInside.Y, 0));
          }
          else
          {
            point3d = plate.Plane.Point;
          }

          // The gap is the mid-plane distance minus half of both thicknesses. Example: thicknesses
          // 0.01 and 0.02 with mid-planes 0.016 apart give 0.016 − 0.015 = 0.001, which is within
          // the limit. At 0.018 apart the gap is 0.003 and the check throws. Overlapping plates
          // give a negative gap and pass.
          if (Math.Abs(plate2.Plane.GetPointDistance(ref point3d)) -
              (plate.Thickness + plate2.Thickness) / 2 >
              ContactPlateDistanceLimit)
          {
            // The limit and a zero value are turned into strings by the shared converter before
            // they go into the localized message.
            PLConverter converter = PLConverter.Instance;
            object limit = converter.Convert(ContactPlateDistanceLimit, typeof(string), null, null);
            object zero = converter.Convert(0d, typeof(string), ContactDistanceUnitParameter, null);
            throw new ConnectionArgumentException(string.Format(Resources.ResourceString.FastenerGridContactPlateTooFarApartException_1,
              string.Format(ContactDistanceDetailFormat, limit, zero)));
          }
        }
      }
      else if (wrp.FastenerType == Fastener.Weld)
      {
        // A second guard, on the sorted list, that reports a weld-specific message.
        if (orderedPlates.Count < 2)
        {
          throw new ConnectionArgumentException(Resources.Messages.FastenerGridInvalidModelForWeld);
        }
        // The Z axis of each other plate must be parallel or antiparallel to the base plate's,
        // meaning |dot| is within 0.01 of 1. Example with unit axes: 5° apart gives cos ≈ 0.9962
        // and passes; 10° apart gives ≈ 0.9848 and throws.
        CI.Geometry3D.Vector3D normalVector = plateBase.GlobalMatrix.AxisZ;

        for (int i = 1; i < intersectedElements.Length; i++)
        {
          if (!MathTools.AreValuesEqual(Math.Abs(GeomOperation.DotProduct(normalVector, intersectedElements[i].GlobalMatrix.AxisZ)), 1d, 0.01))
          {
            throw new ConnectionArgumentException(Resources.Messages.FastenerGridInvalidModelForWeldInconsistentNormalVectorsOnIntersectedPlates);
          }
        }
      }
      else if (wrp.FastenerType == Fastener.Anchor)
      {
        // An explicit base plate wins over a weld-to plate. Only when both are null is the plate
        // inferred from an anchor grid already on an associated ConcreteBlock, and that block's
        // stored side then replaces the wrapper's side.
        IPlate anchorPlate = wrp.AssociatedBasePlate ?? wrp.AssociatedWeldToPlate;
        PlateSideCode anchorSide = wrp.PlateSide;

        if (anchorPlate == null)
        {
          ConcreteBlock concreteBlock = wrp.AssociatedConcreteBlock as ConcreteBlock;
          if (concreteBlock != null)
          {
            anchorPlate = FindAnchorConcreteBlockAssociation(wrp.AssociatedConcreteBlock, intersectedElements, model);
            anchorSide = concreteBlock.AssociatedBasePlateSide;
          }
        }

        if (anchorPlate != null)
        {
          // The signed distance of the first stack end from the anchor plate decides the stack
          // orientation. If that end lies in the anchor plane, the last end is measured instead,
          // with the sign negated so the result keeps the same meaning.
          Point3D origo = orderedPlate.Item2.Plane.Point;
          double orthoDistance = anchorPlate.Plane.GetPointDistance(ref origo);
          if (MathTools.IsZero(orthoDistance, 1e-9))
          {
            origo = orderedPlate2.Item2.Plane.Point;
            orthoDistance = -anchorPlate.Plane.GetPointDistance(ref origo);
          }

          // When the sign does not match the side, the list is reversed and orderedPlate is set to
          // the new first entry. LowerSide expects a non-negative distance; any other side expects
          // a negative one.
          if (!(anchorSide == PlateSideCode.LowerSide ? orthoDistance >= 0.0 : orthoDistance < 0.0))
          {
            orderedPlates.Reverse();
            orderedPlate = orderedPlates[0];
          }
        }
      }

      // CoordSystem must hold at least 12 numbers: origin, then the X, Y and Z axis components.
      // The origin is then projected along the base plate normal onto the base plate plane.
      if (wrp.DefinedBy == DefinedBy.CoordSys)
      {
        double[] coordSystem = wrp.CoordSystem.ToArray();
        fastenerOrigin = new Point3D(coordSystem[0], coordSystem[1], coordSystem[2]);
        lcsX = new CI.Geometry3D.Vector3D(coordSystem[3], coordSystem[4], coordSystem[5]);
        lcsY = new CI.Geometry3D.Vector3D(coordSystem[6], coordSystem[7], coordSystem[8]);
        lcsZ = new CI.Geometry3D.Vector3D(coordSystem[9], coordSystem[10], coordSystem[11]);
        fastenerOrigin = GeomOperation.Intersect(plateBase.Plane, fastenerOrigin, plateBase.Plane.Normal);
        matrix44 = new Matrix44(fastenerOrigin, lcsX, lcsY, lcsZ);
      }
      else
      {
        // Z points from the last stack end towards the first. The first end's plane point is
        // projected along its own normal onto the last end's plane, and the difference is
        // normalized. If the two points coincide, for example with a single plate, the first
        // plate's normal is used instead.
        Point3D projectedPoint = GeomOperation.Intersect(orderedPlate2.Item2.Plane, orderedPlate.Item2.Plane.Point, orderedPlate.Item2.Plane.Normal);
        Vector3D direction = orderedPlate.Item2.Plane.Point - projectedPoint;
        if (MathTools.IsZero(direction.Length, 1e-9))
        {
          direction = orderedPlate.Item2.Plane.Normal;
        }
        else
        {
          direction.Normalize();
        }

        // X and Y come from the base plate and only Z follows the stack direction. The translation
        // is set once the origin is known.
        matrix44 = new Matrix44(plateBase.GlobalMatrix.AxisX, plateBase.GlobalMatrix.AxisY, direction.ToCIVector());

        // With PositionAtReferencePoint, the origin is the base plate origin when there is no
        // reference beam. Otherwise it is the beam's connection point, moved back by half the beam
        // height along the axis when the beam is ended or on an edge, then projected onto the base
        // plate plane.
        if (wrp.FasteningParams.PositionAtReferencePoint)
        {
          if (wrp.ReferenceBeam == null)
          {
            fastenerOrigin = plateBase.GlobalMatrix.Origin.ToMediaPoint();
          }
          else
          {
            Point3D referencePoint = wrp.ReferenceBeam.ConnectionPoint.ToMediaPoint();
            if (TransformationTools.IsEnded(wrp.ReferenceBeam) || TransformationTools.IsOnEdge(wrp.ReferenceBeam))
            {
              StraightLine axis = wrp.ReferenceBeam.AxisLine;
              IBeamProperties properties = wrp.ReferenceBeam.Properties as IBeamProperties;
              referencePoint = referencePoint + (-0.5 * properties.Height) * axis.Direction;
            }

            fastenerOrigin = GeomOperation.Intersect(plateBase.Plane, referencePoint, plateBase.Plane.Normal);
          }
        }
        else if (wrp.ReferenceBeam == null)
        {
          fastenerOrigin = plateBase.GlobalMatrix.Origin.ToMediaPoint();
        }
        else
        {
          // Otherwise the origin follows the beam axis. For an ended beam not on an edge, it is
          // where the axis crosses a plane through the node origin perpendicular to the axis. In
          // every other case, the base plate outline is cut by the plane that holds the axis and
          // the plate normal, and the cut point farthest along the axis direction is taken.
          Point3D axisPoint;
          StraightLine axis = wrp.ReferenceBeam.AxisLine;
          Vector3D axisDirection = axis.Direction;
          if (!TransformationTools.IsOnEdge(wrp.ReferenceBeam) && TransformationTools.IsEnded(wrp.ReferenceBeam))
          {
            axisPoint = GeomOperation.Intersect(new Plane3D(context.NodeCoordinateSystem.Origin.ToMediaPoint(), axisDirection), ref axis);
          }
          else
          {
            Vector3D cutNormal = Vector3D.CrossProduct(axisDirection, plateBase.Plane.Normal);
            Plane3D cutPlane = new Plane3D(axis.Point, cutNormal);
            List<Line3D> cutLines = GeomOperation.Intersect(GeomOperation.ToPolygon3D(plateBase.Region.Outline), cutPlane);
            Plane3D axisPlane = new Plane3D(axis.Point, axis.Direction);
            axisPoint = cutLines.SelectMany(line => new Point3D[] { line.P1, line.P2 }).MaxBy(point => axisPlane.GetPointDistance(ref point));
          }

          fastenerOrigin = GeomOperation.Intersect(plateBase.Plane, axisPoint, plateBase.Plane.Normal);
        }

        // Whichever branch set the origin, it is finally moved along the stack direction onto the
        // plane of the first stack end before it becomes the matrix translation.
        fastenerOrigin = GeomOperation.Intersect(orderedPlate.Item2.Plane, fastenerOrigin, direction);
        matrix44.SetTranslation(fastenerOrigin);
      }

      // Contact grids merge their fastening parameters with the default merge settings before the
      // grid parameters are built. The cast requires a FasteningParamWrp.
      if (wrp.FastenerType == Fastener.Contact)
      {
        (wrp.FasteningParams as FasteningParamWrp).Merge(MergeSettings.Default);
      }

      // The grid receives the plates in their final stack order, which the anchor branch may have
      // reversed. UpdateMatrix may then return an adjusted matrix, which is cast back to Matrix44.
      connectorGridParams = new ConnectorGridParam(orderedPlates.Select(it => it.Item2), wrp.FasteningParams);
      matrix44 = Helpers.ConnectorGridCommandHelper.UpdateMatrix(wrp.FasteningParams, wrp.FastenerType, connectorGridParams.Plates.ToArray(), plateBase, matrix44) as Matrix44;

      // Any block type other than None leads to an anchor grid, whatever FastenerType is.
      if (wrp.BlockType != ItemType.None)
      {
        IPlate fastenerPlate = wrp.AssociatedBasePlate ?? wrp.AssociatedWeldToPlate;
        // Every side other than LowerSide is treated as UpperSide.
        PlateSideCode anchorSide = wrp.PlateSide == PlateSideCode.LowerSide ? PlateSideCode.LowerSide : PlateSideCode.UpperSide;
        // A new block is built around the fastener plate at the current origin.
        // CreateConcreteBlock returns null when that plate is null, which then ends in the
        // missing-block exception.
        IConcreteBlock concreteBlock = wrp.BlockType == ItemType.New ? CreateConcreteBlock(context, wrp.NewConcreteBlock, fastenerPlate, anchorSide, model, matrix44.Origin) : wrp.AssociatedConcreteBlock;
        if (concreteBlock == null)
        {
          throw new ConnectionArgumentException(Resources.Messages.FastenerGridAnchorMissingConcreteBlock);
        }

        // The grid Z is set opposite to the block's Z. With several plates, the origin is then
        // moved onto the plane of whichever stack end lies farther along the block Z.
        matrix44.SetAxisZ(concreteBlock.GlobalMatrix.AxisZ * -1d);
        if (orderedPlates.Count > 1)
        {
          matrix44.Origin = FindPlateToPointAssociation(orderedPlates, concreteBlock.GlobalMatrix.AxisZ, matrix44.Origin);
        }

        // Created with type Anchor and an empty rectangle; the factory result is cast to
        // IAnchorGrid.
        IAnchorGrid anchorGrid1 = model.Factory.CreateFastenerGrid(context, connectorGridParams, matrix44, Fastener.Anchor, default(Rect)) as IAnchorGrid;
        anchorGrid1.SetConcreteBlock(concreteBlock);

        // Without a fastener plate, the anchor plate is inferred from another anchor grid on the
        // same block, and this may give null.
        IPlate anchorPlate = fastenerPlate ?? FindAnchorConcreteBlockAssociation(concreteBlock, connectorGridParams.Plates, model);
        anchorGrid1.SetAnchorPlate(anchorPlate);

        // Configuration runs before the shear transfer check, because it sets the method tested
        // below.
        ConfigureAnchorGrid(anchorGrid1, wrp.NewConcreteBlock, wrp.BlockType, context, model);

        // A shear iron member is added only for the ShearIron method and only when a metric size
        // is given.
        if (anchorGrid1.ShearForceTransferMethod == ShearForceTransferMethods.ShearIron)
        {
          if (!string.IsNullOrEmpty(wrp.NewConcreteBlock.ShearIronSizeMetric))
          {
            ConnectorGridCommand.AddConnectedBeam(context, model, fastenerPlate, concreteBlock, wrp.TopWeld, wrp.BottomWeld, wrp.NewConcreteBlock);
          }
        }
      }
      else
      {
        model.Factory.CreateFastenerGrid(context, connectorGridParams, matrix44, wrp.FastenerType, default(Rect));
      }

      return null;
    }

    /// <summary>
    /// Returns the point where the line through fastenerPoint along lcsZ meets the plane of the
    /// stack end that lies farther along lcsZ, by signed distance. Example: ends at −0.02 and 0.03
    /// pick the second one; on a tie the first is kept.
    /// </summary>
    private static IPoint3D FindPlateToPointAssociation(List<Tuple<double, IPlate>> orderedPlates, CI.Geometry3D.Vector3D lcsZ, IPoint3D fastenerPoint)
    {
      Tuple<double, IPlate> first = orderedPlates[0];
      Tuple<double, IPlate> second = orderedPlates[orderedPlates.Count - 1];

      Plane3D fromP = new Plane3D(fastenerPoint.ToMediaPoint(), lcsZ.ToMediaVector());

      Point3D p3 = first.Item2.Plane.Point;
      double distance = fromP.GetPointDistance(ref p3);
      p3 = second.Item2.Plane.Point;
      if (fromP.GetPointDistance(ref p3) > distance)
        first = second;

      return GeomOperation.Intersect(first.Item2.Plane, fromP.Point, fromP.Normal).ToIPoint3D();
    }

    /// <summary>
    /// Uses the first anchor grid already on the block. If its anchor plate is among the
    /// candidates, that plate is returned. Otherwise the result is the first candidate whose top or
    /// bottom plane lies within a quarter of the grid plate's thickness of that plate's face
    /// towards the block, and whose plane point is not on that face's side. The method returns null
    /// when there is no grid, no anchor plate or no match.
    /// </summary>
    private static IPlate FindAnchorConcreteBlockAssociation(IConcreteBlock concreteBlock, IEnumerable<IPlate> platesConnectedToConcreteBlock, IConnectionModel model)
    {
      var fastenerGridOnConcreteBlock = model.Data.FastenerGrids.OfType<IAnchorGrid>().
          FirstOrDefault(g => g.ConcreteBlock == concreteBlock);
      if (fastenerGridOnConcreteBlock?.AnchorPlate != null)
      {
        if (platesConnectedToConcreteBlock.Contains(fastenerGridOnConcreteBlock.AnchorPlate))
        {
          return fastenerGridOnConcreteBlock.AnchorPlate;
        }

        IPlate gridAnchorPlate = fastenerGridOnConcreteBlock.AnchorPlate;
        IPoint3D blockPoint = fastenerGridOnConcreteBlock.ConcreteBlock.Region.Outline.GetSegment(0).StartPoint;
        // The side comes from the sign of the block outline's first point relative to the anchor
        // plate plane, so origin lies on the face towards the block. Example: with thickness 0.02
        // and the block on the negative side, the face is 0.01 below the mid-plane and the
        // tolerance is 0.005.
        int side = Math.Sign(GeomOperation.GetDistance(gridAnchorPlate.Plane, blockPoint));
        Point3D origin = gridAnchorPlate.Plane.Point + side * gridAnchorPlate.Plane.Normal * gridAnchorPlate.Thickness / 2d;
        double tolerance = gridAnchorPlate.Thickness / 4d;
        Plane3D sidePlane = new Plane3D(origin, gridAnchorPlate.Plane.Normal);

        return platesConnectedToConcreteBlock.FirstOrDefault(p =>
        {
          Point3D platePoint = p.Plane.Point;
          int plateSide = Math.Sign(sidePlane.GetPointDistance(ref platePoint));
          if (MathTools.IsZero(p.TopPlane.DistanceToPoint(ref origin), tolerance))
          {
            return plateSide != side;
          }

          return MathTools.IsZero(p.BottomPlane.DistanceToPoint(ref origin), tolerance) && plateSide != side;
        });
      }

      return null;
    }

    /// <summary>
    /// Builds the block outline from the base plate's local bounding rectangle, widens it by the
    /// optional contact point and the block offsets, and places it on the anchor-side face. The
    /// block matrix is set from the base plate, moved to the contact point when one is given, and
    /// flipped for the upper side. Returns null without a base plate.
    /// </summary>
    internal static IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context, IConcreteBlockParam concreteBlockParam, IPlate basePlate, PlateSideCode anchorSide, IConnectionModel model, IPoint3D contactVector = null)
    {
      if (basePlate == null)
      {
        return null;
      }

      // The cast stores the side and requires the factory to return a ConcreteBlock.
      IConcreteBlock concreteBlock = model.Factory.CreateConcreteBlock(context);
      (concreteBlock as ConcreteBlock).AssociatedBasePlateSide = anchorSide;
      concreteBlock.SetMaterial(concreteBlockParam.MaterialId);
      Offset blockOffset = new Offset(concreteBlockParam.BlockOffset);
      concreteBlock.SetOffset(blockOffset);

      if (!string.IsNullOrEmpty(concreteBlockParam.ConcreteMaterial))
      {
        IMatConcrete material = context.GetMaterial(concreteBlockParam.ConcreteMaterial, MaterialType.Concrete) as IMatConcrete;
        concreteBlock.ConcreteGrade = material;
      }

      Rect rectangle2D = GeomOperation.ToLocalPolyLine(basePlate.Region.Outline, basePlate.GlobalMatrix).BoundingRect;

      IConnectedBeam connectedBeam = basePlate.Parent as IConnectedBeam;
      if (connectedBeam != null)
      {
        // For a beam plate that is not on an edge, the rectangle is cut down to its edge at the
        // smaller Y and then stretched to Y = 0. Example: X −0.1..0.1, Y 0.05..0.3 becomes X
        // −0.1..0.1, Y 0..0.05.
        if (!TransformationTools.IsOnEdge(connectedBeam))
        {
          Point leftTop = rectangle2D.TopLeft;
          Point rightTop = rectangle2D.TopRight;
          rectangle2D = new Rect(leftTop, rightTop);
          Point location = rectangle2D.Location;
          location.Y = 0.0;
          rectangle2D.Union(location);
        }
      }

      if (contactVector != null)
      {
        Point point = GeomOperation.ToLocalPoint(contactVector, basePlate.GlobalMatrix);
        // The contact point is added as an absolute local point.
        rectangle2D.Union(point);
      }

      // Left and Bottom move the minimum corner outwards; Right and Top move the maximum corner.
      // Example: X 0..0.4, Y 0..0.3 with 0.1 on every side gives X −0.1..0.5, Y −0.1..0.4.
      rectangle2D = new Rect(rectangle2D.Location - new Vector(blockOffset.Left, blockOffset.Bottom), rectangle2D.BottomRight + new Vector(blockOffset.Right, blockOffset.Top));
      // The fifth point repeats the first corner to close the outline.
      Polygon2D polygon2d = new Polygon2D(5);
      polygon2d.Add(rectangle2D.BottomRight);
      polygon2d.Add(rectangle2D.TopRight);
      polygon2d.Add(rectangle2D.TopLeft);
      polygon2d.Add(rectangle2D.BottomLeft);
      polygon2d.Add(rectangle2D.BottomRight);

      IPolyLine3D polyLine3D = GeometryTools.GetPolyLine3D((IPolygon2D)polygon2d, basePlate.GlobalMatrix);

      // The outline is moved to the plate face on the anchor side, plus the shear cut width when a
      // contact type is set. Example: thickness 0.02, lower side and a cut width of 0.005 give
      // 0.015 along the negative normal.
      int zAxisMultiplier = anchorSide == PlateSideCode.UpperSide ? 1 : -1;
      Vector3D globalOffset = basePlate.Plane.Normal * zAxisMultiplier * (basePlate.Thickness / 2.0 + (concreteBlockParam.AnchorType != BasePlateContactType.None ? concreteBlockParam.ShearCutWidthOnly : 0d));
      polyLine3D.Translate(globalOffset);

      Region3D region = new Region3D();
      region.Add(polyLine3D);
      concreteBlock.AddRegion(region);

      // The matrix starts from the base plate's. For the upper side it turns half a turn about its
      // X axis, so Z faces the other way, and it is then shifted by the same offset as the
      // outline.
      concreteBlock.SetGlobalMatrix(new Matrix44(basePlate.GlobalMatrix));

      if (contactVector != null)
      {
        concreteBlock.GlobalMatrix.Origin = contactVector;
      }

      if (anchorSide == PlateSideCode.UpperSide)
      {
        concreteBlock.GlobalMatrix.Rotate(Math.PI, concreteBlock.GlobalMatrix.AxisX);
      }

      concreteBlock.GlobalMatrix.Origin = GeomOperation.Move(concreteBlock.GlobalMatrix.Origin.ToMediaPoint(), globalOffset.ToCIVector());

      return concreteBlock;
    }

    /// <summary>
    /// Adds the shear iron as a member along the block's Z. Its offset runs from the node origin to
    /// the base plate origin, plus half the plate thickness along that Z, plus the stored shear
    /// iron position turned into global axes. Welds are then created between the member's plates
    /// and the base plate.
    /// </summary>
    internal static void AddConnectedBeam(IScriptExecutionContext context, IConnectionModel cbModel, IPlate basePlate, IConcreteBlock concreteBlock, IWeldDataParam weldTopParam, IWeldDataParam weldBottomParam, IConcreteBlockParam concreteBlockParam)
    {
      double shearIronLength = concreteBlockParam.ShearIronLength;

      AddedMemberParam fastenerParam = new AddedMemberParam();
      fastenerParam.SetLengthRange(new MemberRange(0d, shearIronLength));
      fastenerParam.SetEccentricity(0d);

      // Member X is the block Z; member Y and Z are the negated base plate X and Y.
      Matrix44 global = new Matrix44(concreteBlock.GlobalMatrix.AxisZ, -basePlate.GlobalMatrix.AxisX, -basePlate.GlobalMatrix.AxisY);
      fastenerParam.SetCrossSection(concreteBlockParam.ShearIronSizeMetric);
      fastenerParam.SetPlaneType(PositionCode.Custom);

      Vector3D offset = (basePlate.GlobalMatrix.Origin.ToMediaPoint() - context.NodeCoordinateSystem.Origin.ToMediaPoint()) + 0.5 * basePlate.Thickness * global.AxisX.ToMediaVector();
      Point3D shearIronPosition = concreteBlockParam.ShearIronPosition.ToPoint3D();
      Matrix44 rotation = new Matrix44(basePlate.GlobalMatrix);
      // With the translation cleared, only rotation remains, so the local position becomes a
      // global vector without being moved by the plate origin.
      rotation.SetTranslation(default(Point3D));
      Point3D globalPosition = rotation.TransformToGCS(shearIronPosition);

      fastenerParam.SetOffsetX(offset.X + globalPosition.X);
      fastenerParam.SetOffsetY(offset.Y + globalPosition.Y);
      fastenerParam.SetOffsetZ(offset.Z + globalPosition.Z);
      fastenerParam.SetSettings(context.Settings);
      fastenerParam.SetPlacementDefinition(PlacementDefinitionType.Lcs);

      CI.Geometry3D.Vector3D axis = global.AxisX;
      fastenerParam.SetAxisXDx(axis.X);
      fastenerParam.SetAxisXDy(axis.Y);
      fastenerParam.SetAxisXDz(axis.Z);
      axis = global.AxisY;
      fastenerParam.SetAxisYDx(axis.X);
      fastenerParam.SetAxisYDy(axis.Y);
      fastenerParam.SetAxisYDz(axis.Z);
      axis = global.AxisZ;
      fastenerParam.SetAxisZDx(axis.X);
      fastenerParam.SetAxisZDy(axis.Y);
      fastenerParam.SetAxisZDz(axis.Z);
      fastenerParam.SetRotation(concreteBlockParam.ConnectionAngle);

      // The member is created first, then checked by SetAnchorPlateProperties, which can throw
      // before the symmetry flag and welds are set.
      IConnectedBeam connectedBeam1 = AddedMemberCommand.Execute(context, fastenerParam, cbModel);

      SetAnchorPlateProperties(connectedBeam1);

      // ShearIron is OR-ed into the existing symmetry flags, so the earlier flags stay.
      connectedBeam1.SetSymmetry(connectedBeam1.Symmetry | BeamType.ShearIron);

      // Plates flagged TopFace use the top weld parameters and all others use the bottom ones. A
      // null parameter or a NoType weld skips that plate.
      foreach (var p in connectedBeam1.MaterialSource.Plates)
      {
        IWeldDataParam weldDataParam = null;
        if ((p.WeldType & PlateWeldType.TopFace) > PlateWeldType.NoType)
        {
          weldDataParam = weldTopParam;
        }
        else
        {
          weldDataParam = weldBottomParam;
        }

        if (weldDataParam != null && weldDataParam.WeldTypeCode != WeldTypeCode.NoType)
        {
          IList<IWeld> intersectedWelds = WeldTools.CreateWelds(context, cbModel, p, basePlate, weldDataParam, null, false);
        }
      }
    }

    /// <summary>
    /// Checks that the connected beam is not placed with zero eccentricity.
    /// </summary>
    /// <param name="connectedBeam">The connected beam.</param>
    private static void SetAnchorPlateProperties(IConnectedBeam connectedBeam)
    {
        // A null beam leaves the flag empty and nothing is thrown. Only a beam whose
        // IsPositivePlacement returns true raises the error.
        bool? flag;
        if (connectedBeam == null)
        {
            flag = new bool?();
        }
        else
        {
            flag = new bool?(connectedBeam.IsPositivePlacement());
        }

        bool? flag1 = flag;
        if (flag1.HasValue)
        {
            if (flag1.GetValueOrDefault())
            {
                throw new ConnectionArgumentException(MessageFormatter.Format(Resources.Messages.BasePlateZeroEccentricity));
            }
        }
    }

    /// <summary>
    /// For a new block, the parameters supply the settings. A base plate contact is set only when a
    /// contact type is set, the transfer method is always set, and a shear iron is set only for
    /// ShearIron with a metric size. For an existing block, the method and the base plate contact
    /// are copied from the first anchor grid in the model data on that block; if none is found, the
    /// grid is left unchanged.
    /// </summary>
    internal static void ConfigureAnchorGrid(IAnchorGrid grid, IConcreteBlockParam concreteBlockParam, ItemType itemType, IScriptExecutionContext context, IConnectionModel model)
    {
      if (itemType == ItemType.New)
      {
        if (concreteBlockParam.AnchorType != BasePlateContactType.None)
        {
          var baseplateContact = new BasePlateContact();
          baseplateContact.SetThickness(concreteBlockParam.ShearCutWidthOnly);
          baseplateContact.SetType(concreteBlockParam.AnchorType);
          grid.SetBasePlateContact(baseplateContact);
        }
        grid.SetShearForceTransferMethod(concreteBlockParam.ShearForceTransferMethod);
        if (concreteBlockParam.ShearForceTransferMethod == ShearForceTransferMethods.ShearIron)
        {
          if (!string.IsNullOrEmpty(concreteBlockParam.ShearIronSizeMetric))
          {
            var si = new ShearIron();
            si.SetDimensions(context.CreateModelParam(concreteBlockParam.ShearIronSizeMetric, String.Empty));
            si.SetLength(concreteBlockParam.ShearIronLength);
            si.SetPosition(concreteBlockParam.ShearIronPosition);
            si.SetRotationAngle(concreteBlockParam.ConnectionAngle);
            grid.SetShearIron(si);
          }
        }
      }
      else
      {
        var anchorGrid = model.Data.FastenerGrids.OfType<IAnchorGrid>().FirstOrDefault(g => g.ConcreteBlock == grid.ConcreteBlock);
        if (anchorGrid != null)
        {
          grid.SetShearForceTransferMethod(anchorGrid.ShearForceTransferMethod);

          if (anchorGrid.BasePlateContact != null)
          {
            grid.SetBasePlateContact(anchorGrid.BasePlateContact);
          }
        }
      }
    }
  }
}
