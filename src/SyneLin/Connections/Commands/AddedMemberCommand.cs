/*
 * Creates an added member in a connection model from an IAddedMemberParam, then positions and
 * optionally welds it. Execute picks a segment definition from the location reference (joint,
 * member or plate) and builds a centre line and cross-section. It creates the beam along one of
 * three paths: by LCS, as a solid from an outline, or as an added member. For members placed
 * relative to a member or plate, SetRotation dispatches on the location part type to rotate and
 * translate the beam against the reference plate. createWeldsForTaggedBeam then joins the beam to
 * that plate. GetPlate, GetPlateSegment, CrossSectionRotateAngle and TryGetEccentricityOffset are
 * shared helpers for these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.StructModel.Libraries.CrossSection;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
  [Guid("B068A170-134E-410B-ABD3-F352F7A7EABA")]
  public sealed class AddedMemberCommand : ConnectionCommandBase
  {
    /// <summary>
    /// Returns the beam built by the static Execute so the command framework receives the created
    /// member.
    /// </summary>
    public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
    {
      return (object) AddedMemberCommand.Execute(context, param, model);
    }

    /// <summary>
    /// Builds, configures and returns the new connected beam. It throws InvalidOperationException
    /// when no cross-section is found, the section is concrete, a 2D section is placed relative to
    /// a member or plate, or the LCS placement has degenerate axes.
    /// </summary>
    public static IConnectedBeam Execute(
      IScriptExecutionContext context,
      object param,
      IConnectionModel model)
    {
      // Any other parameter type is rejected before any model change is made.
      if (!(param is IAddedMemberParam param1))
        throw new Exception("param");
      ICreateSegmentParam definitionParam;
      // Joint-relative parameters are used directly as the segment definition, while member and
      // plate locations are wrapped and validated first. An unknown relation throws.
      switch (param1.LocRelatedTo)
      {
        case MemberRelatedTo.Joint:
          definitionParam = (ICreateSegmentParam) param1;
          break;
        case MemberRelatedTo.Member:
          AddedParamWrapperMember wrapperMember = new AddedParamWrapperMember(param1);
          wrapperMember.Validate();
          definitionParam = (ICreateSegmentParam) wrapperMember;
          break;
        case MemberRelatedTo.Plate:
          AddedParamWrapperPlate wrapperPlate = new AddedParamWrapperPlate(param1);
          wrapperPlate.Validate();
          definitionParam = (ICreateSegmentParam) wrapperPlate;
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof (param));
      }
      ICrossSection section;
      // Section is returned through the out parameter and may be null, which is handled next.
      ICssCenterLine centerLine = ConnectedBeamTools.BuildConnectedBeamCenterLine(context, definitionParam, out section);
      if (section == null)
      {
        // The unique name and the cross-section name are both reported in the error message.
        string uniqueName = definitionParam.UniqueName;
        if (uniqueName.EndsWith("rctendon"))
        {
          int int32 = Convert.ToInt32(uniqueName.Substring(1));
          uniqueName = int32.ToString();
        }
        throw new InvalidOperationException(string.Format(MessagesLib_SyneLin_Connections.AddedMember_CrossSectionNotFound, (object) uniqueName, (object) definitionParam.CrossSectionName));
      }
      // A 2D cross-section implies a user-defined local coordinate system, so it is only accepted
      // for joint-relative placement.
      bool isFixedCrossSection = section.GetIsFixedCrossSection();
      bool isUserLocalCSys = section.Is2DCrossSection();
      if (section.GetCrossSectionType() == CrossSectionType.ConcreteCrossSection)
        throw new InvalidOperationException(MessagesLib_SyneLin_Connections.AddedMember_RCNotSupported);
      if (param1.LocRelatedTo != MemberRelatedTo.Joint && isUserLocalCSys)
        throw new InvalidOperationException(MessagesLib_SyneLin_Connections.MemberRelToFBH_Not2DCrossSection);
      ConnectedBeam source = (ConnectedBeam) null;
      IBeamProperties beamProperties = definitionParam as IBeamProperties;
      // For LCS placement, the check below rejects the matrix when any of the three pairwise axis
      // products has a magnitude within 1e-9 of zero.
      if (beamProperties.PlacementType == PlacementDefinitionType.Lcs)
      {
        Matrix44 placementLcs = beamProperties.PlacementLcs;
        Vector3D vector3D1 = placementLcs.AxisX * placementLcs.AxisY;
        Vector3D vector3D2 = placementLcs.AxisX * placementLcs.AxisZ;
        Vector3D vector3D3 = placementLcs.AxisY * placementLcs.AxisZ;
        if (vector3D1.Magnitude.IsZero(1E-09) || vector3D2.Magnitude.IsZero(1E-09) || vector3D3.Magnitude.IsZero(1E-09))
          throw new InvalidOperationException(MessagesLib_SyneLin_Connections.AddedMember_RotationMatrixTransform);
      }
      // A NodeId of zero takes the LCS path; otherwise the member type selects between the solid
      // and the added-member path.
      if (param1.NodeId == 0)
      {
        source = ConnectionModelExtensions.AddBeamFromLcs(context, model, centerLine, beamProperties, section, isUserLocalCSys, false) as ConnectedBeam;
      }
      else if (param1.AddedMemberType == AddedMemberType.SolidMember)
      {
        // A solid member replaces the looked-up section with a general cross-section. Its single
        // component is a region made from the solid's outline, with a new default material, and
        // the section is then treated as fixed.
        GALVENO.StructModel.Libraries.CrossSection.CrossSection crossSection = new GALVENO.StructModel.Libraries.CrossSection.CrossSection();
        crossSection.CrossSectionType = CrossSectionType.General;
        section = (ICrossSection) crossSection;
        IPolyLine2D edge = PolyLine2DTools.CreatePolyLine(param1.SolidGeometry.GetOutline(), 10.0, false);
        IList<ICssComponent> components = section.Definition.Components;
        CssComponent cssComponent = new CssComponent();
        cssComponent.Material = new CssMaterial();
        cssComponent.Geometry = (IRegion2D) new Region2D(edge);
        components.Add((ICssComponent) cssComponent);
        source = ConnectedBeamTools.BuildBeamFromCss(context, model, beamProperties, param1, section) as ConnectedBeam;
        isFixedCrossSection = true;
      }
      else
      {
        source = ConnectionModelExtensions.AddAddedMember(context, model, centerLine, beamProperties, section, param1) as ConnectedBeam;
      }
      // Components are added and transformed using fresh names from the model before the
      // definition, section and flags are stored on the beam.
      source.AddComponentsAndTransform(model.NewNames());
      source.CreateSegmentParam = definitionParam;
      source.CrossSection = section;
      source.IsFixedCrossSection = isFixedCrossSection;
      source.IsImported = false;
      ConnectedBeamTools.SetPartTagToConnectedBeam(source, param1.PartTag);
      if (!string.IsNullOrEmpty(param1.HelpText))
        source.Name = string.Format("ADDED_MEMBER_PARAM_WAS_HELPTEXT_NAME", (object) MessagesLib_SyneLin_Connections.AddedMemberParamWasHelpText, (object) source.Id);
      // Plates of a solid member are flagged as shared. Any other member becomes an added beam.
      if (param1.AddedMemberType == AddedMemberType.SolidMember)
      {
        source.Type = BeamType.Solid;
        foreach (IPlate plate in (IEnumerable<IPlate>) source.Geometry.Plates)
          plate.IsShared = true;
      }
      else
        source.Type = BeamType.Added;
      MemberRelatedTo relatedTo = param1.LocRelatedTo;
      // Positioning and welding apply only to member- or plate-relative locations, so
      // joint-relative members keep the placement from creation.
      if (relatedTo == MemberRelatedTo.Member || relatedTo == MemberRelatedTo.Plate)
      {
        SetRotation(source, param1, model);
        // Welds are created only when a weld type is requested, and never for solid members.
        if (param1.WeldType != WeldTypeCode.NoWeld && source.Type != BeamType.Solid)
          createWeldsForTaggedBeam(context, model, source, param1);
      }
      return (IConnectedBeam) source;
    }

    /// <summary>
    /// Dispatches on the location part type. A type other than beam, column or plate leaves the
    /// beam unrotated and unmoved.
    /// </summary>
    private static void SetRotation(
      ConnectedBeam addedBeam,
      IAddedMemberParam param,
      IConnectionModel model)
    {
      switch (param.LocType)
      {
        case ConnectionPartType.Beam:
          Tools_SetRotationForBeam(addedBeam, param, model);
          break;
        case ConnectionPartType.Column:
          Tools_SetRotationForColumn(addedBeam, param);
          break;
        case ConnectionPartType.Plate:
          Tools_SetRotationForPlate(addedBeam, param, model);
          break;
      }
    }

    /// <summary>
    /// Aligns the chosen plate of the added beam parallel to the reference plate, then moves it
    /// onto the reference plane. Left and right sides place it beside the reference, offset by half
    /// the summed thicknesses, and eccentricities are added on top.
    /// </summary>
    private static void Tools_SetRotationForBeam(
      ConnectedBeam addedBeam,
      IAddedMemberParam param,
      IConnectionModel model)
    {
      // In a substructure model with a plate reference, the beam is first shifted by the negative
      // of the connection node position.
      if (param.LocRelatedTo == MemberRelatedTo.Plate && model is IConnInSubstructModel substructModel)
      {
        Vector3D vector3D1 = new Point3D() - (Point3D) substructModel.ConnectionNode.Position;
        addedBeam.Translate(vector3D1.ToMediaVector());
      }
      IPlate plate1 = GetPlate(addedBeam, param);
      IPlate plate2 = param.ReferenceObject as IPlate;
      // The tolerance 1.7453292519057202e-05 rad equals 0.001 degrees. If the first rotation still
      // leaves the plates non-parallel, a further quarter turn is applied.
      if (!PlateExtensions.AreParallel(plate1, plate2, 1.7453292519057202e-05))
      {
        double addedMemberPlate = CrossSectionRotateAngle(plate1, plate2, addedBeam.Lcs.AxisX.ToMediaVector());
        addedBeam.Rotate(addedMemberPlate);
        if (!PlateExtensions.AreParallel(plate1, plate2, 1.7453292519057202e-05))
          addedBeam.Rotate(Math.PI / 2.0);
      }
      MediaPoint3D planeOrigin = plate1.Plane.Origin;
      // Projects the member plate origin onto the reference plane along the member plate normal.
      // NaN means no intersection, and the beam is then left where it is.
      MediaPoint3D pointCentreIntersection = plate2.Plane.GetIntersection(planeOrigin, plate1.Plane.Normal);
      if (pointCentreIntersection.IsNaN())
        return;
      MediaVector3D vector3D2 = pointCentreIntersection - planeOrigin;
      // When the origin already lies on the reference plane, the reference normal supplies the
      // side direction. For example, thicknesses 10 and 20 give a side shift of length 15.
      MediaVector3D vector3D3 = vector3D2.Length.IsZero(1e-12) ? plate2.Plane.Normal : vector3D2;
      vector3D3.Normalize();
      vector3D3 = vector3D3 * ((plate1.Thickness + plate2.Thickness) / 2.0);
      if (param.LocLocation == PositionCode.LeftSide)
        vector3D2 = vector3D2 + vector3D3;
      else if (param.LocLocation == PositionCode.RightSide)
        vector3D2 = vector3D2 - vector3D3;
      if (TryGetEccentricityOffset(addedBeam, param, out vector3D3))
        vector3D2 = vector3D2 + vector3D3;
      // Plain eccentricity is measured along the reference plate's local Y axis, in addition to
      // the beam-local Y/Z offsets.
      if (!param.Eccentricity.IsZero(1E-09))
      {
        vector3D3 = plate2.Lcs.AxisY.ToMediaVector();
        vector3D3 = vector3D3 * param.Eccentricity;
        vector3D2 = vector3D2 + vector3D3;
      }
      if (!vector3D2.Length.IsZero(1E-09))
        addedBeam.Translate(vector3D2);
    }

    /// <summary>
    /// Aligns the added plate with the reference plate, applies the user rotation, and slides the
    /// beam so the selected outline edge meets the plane through the reference edge's start point.
    /// It moves the beam further when that edge belongs to an opening.
    /// </summary>
    private static void Tools_SetRotationForColumn(ConnectedBeam addedBeam, IAddedMemberParam param)
    {
      IPlate plate1 = GetPlate(addedBeam, param);
      IPlate plate2 = param.ReferenceObject as IPlate;
      if (!PlateExtensions.AreParallel(plate1, plate2, 1.7453292519057202e-05))
      {
        double addedMemberPlate = CrossSectionRotateAngle(plate1, plate2, addedBeam.Lcs.AxisX.ToMediaVector());
        addedBeam.Rotate(addedMemberPlate);
      }
      if (!param.RotationAngle.IsZero(1E-09))
      {
        // For the centre position the user rotation turns about the reference edge direction; for
        // the sides it uses the beam's default rotation axis.
        if (param.LocLocation == PositionCode.Center)
        {
          bool isOnOpening;
          ISegment3D segment3D1 = GetPlateSegment(plate2, param.PlateEdgeInx, out isOnOpening);
          Vector3D direction = segment3D1.EndPoint - segment3D1.StartPoint;
          Vector3D rz = direction.Normalize;
          addedBeam.Rotate(param.RotationAngle, rz);
        }
        else
        {
          addedBeam.Rotate(param.RotationAngle);
        }
      }
      IPolyLine3D outline = plate1.Region.Outline;
      bool onOpening;
      ISegment3D segment3D2 = GetPlateSegment(plate2, param.PlateEdgeInx, out onOpening);
      Vector3D edgeDirection = segment3D2.EndPoint - segment3D2.StartPoint;
      // The plane passes through the reference edge start and is normal to the edge direction, so
      // intersecting it with a member edge finds the matching point along the edge.
      Plane3D plane3D = new Plane3D(segment3D2.StartPoint.ToMediaPoint(), edgeDirection.ToMediaVector());
      ISegment3D segment3D3;
      // Outline segment 1 is used for the left side, 3 for the right side and 2 for the centre.
      if (param.LocLocation == PositionCode.LeftSide)
        segment3D3 = outline[1];
      else if (param.LocLocation == PositionCode.RightSide)
        segment3D3 = outline[3];
      else
        segment3D3 = outline[2];
      // NaN means the chosen member edge does not cross that plane, and this is reported as the
      // reference plate not being visible.
      MediaPoint3D point3D = plane3D.GetIntersection(segment3D3 as ILineSegment3D);
      if (point3D.IsNaN())
        throw new InvalidOperationException(MessagesLib_SyneLin_Connections.AddedMemberColumn_ReferencePlateNotVisible);
      MediaVector3D vector3D = (segment3D2.StartPoint - point3D.ToCIPoint()).ToMediaVector();
      MediaVector3D vector2;
      if (TryGetEccentricityOffset(addedBeam, param, out vector2))
        vector3D = vector3D + vector2;
      if (!vector3D.Length.IsZero(1E-09))
        addedBeam.Translate(vector3D);
      // Reference edges on outer outlines end here. Opening edges get an extra move that aligns
      // the member edge's start (left) or end (right) with the edge start. The centre position is
      // rejected for openings.
      if (!onOpening)
        return;
      MediaVector3D vector3D1 = new MediaVector3D();
      if (param.LocLocation == PositionCode.LeftSide)
        vector3D1 = (segment3D2.StartPoint - segment3D3.StartPoint).ToMediaVector();
      else if (param.LocLocation == PositionCode.RightSide)
        vector3D1 = (segment3D2.StartPoint - segment3D3.EndPoint).ToMediaVector();
      else
        throw new InvalidOperationException(MessagesLib_SyneLin_Connections.AddedMemberColumn_ReferencePlateNotVisible);
      if (!param.Offset.IsZero(1E-09))
      {
        // The optional offset is applied along the member plate's local X axis.
        MediaVector3D shift = new Vector3D(plate1.Lcs.AxisX).ToMediaVector();
        shift.Normalize();
        shift = shift * param.Offset;
        vector3D1 = vector3D1 + shift;
      }
      addedBeam.Translate(vector3D1);
    }

    /// <summary>
    /// Orients the added plate relative to the reference plate, then translates it onto a target
    /// point on the reference plane. The target comes from the wrapper coordinates or from
    /// projecting the member edge point. The move also includes half the reference thickness and
    /// the eccentricities.
    /// </summary>
    private static void Tools_SetRotationForPlate(
      ConnectedBeam addedBeam,
      IAddedMemberParam param,
      IConnectionModel model)
    {
      IPlate plate1 = GetPlate(addedBeam, param);
      IPlate plate2 = param.ReferenceObject as IPlate;
      // With unit normals this dot product is the cosine of the angle between the plates. Zero
      // means they are already perpendicular, so no alignment rotation is applied.
      double cosAngle = MediaVector3D.DotProduct(plate2.Plane.Normal, plate1.Plane.Normal);
      if (!cosAngle.IsZero(1E-09))
      {
        // Parallel or antiparallel plates need exactly a quarter turn. Other angles add the
        // computed section rotation angle to that quarter turn.
        if (Math.Abs(cosAngle).IsEqual(1.0, 1E-10))
        {
          addedBeam.Rotate(Math.PI / 2.0);
        }
        else
        {
          double angle = Math.PI / 2.0 + CrossSectionRotateAngle(plate1, plate2, addedBeam.Lcs.AxisX.ToMediaVector());
          addedBeam.Rotate(angle);
        }
      }
      if (!param.RotationAngle.IsZero(1E-09))
        addedBeam.Rotate(param.RotationAngle);
      IPolyLine3D outline;
      Plane3D plane3D;
      // In a substructure model, an auxiliary copy of the beam is moved to the wrapper point. Its
      // outline and plane are used instead of the real beam's, so the added beam itself is not
      // moved here.
      if (model is IConnInSubstructModel)
      {
        AddedParamWrapperMember wrapperMember = new AddedParamWrapperMember(param);
        Vector3D moveVector = new Point3D(wrapperMember.X, wrapperMember.Y, wrapperMember.Z) - addedBeam.Origin;
        ConnectedBeam connectedBeam = new ConnectedBeam((Guid?) null);
        Plate plate3 = new Plate(plate1);
        connectedBeam.Geometry.SetPlate(1, plate3);
        connectedBeam.CenterLine = new PolyLine3D(addedBeam.CenterLine);
        connectedBeam.Origin = new Point3D(addedBeam.Origin);
        connectedBeam.Lcs = new Matrix44(addedBeam.Lcs);
        connectedBeam.Name = "AuxiliaryMember";
        connectedBeam.Translate(moveVector.ToMediaVector());
        outline = connectedBeam.Geometry.Plates.First<IPlate>().Region.Outline;
        plane3D = new Plane3D(connectedBeam.Origin.ToMediaPoint(), connectedBeam.Lcs.AxisX.ToMediaVector());
      }
      else
      {
        outline = plate1.Region.Outline;
        plane3D = new Plane3D(addedBeam.Origin.ToMediaPoint(), addedBeam.Lcs.AxisX.ToMediaVector());
      }
      // Only the left side uses outline segment 1; right and centre both use segment 3.
      ISegment3D segment3D = param.LocLocation == PositionCode.LeftSide ? outline[1] : outline[3];
      MediaPoint3D intersectionPoint = plane3D.GetIntersection(segment3D as ILineSegment3D);
      MediaPoint3D targetPoint = new MediaPoint3D();
      // Member-relative targets project the wrapper point onto the reference plane, and
      // plate-relative targets use the wrapper point as given. Otherwise the member edge point is
      // projected onto the reference plane.
      if (param.LocRelatedTo == MemberRelatedTo.Member)
      {
        AddedParamWrapperMember wrapperMember = new AddedParamWrapperMember(param);
        targetPoint = new MediaPoint3D(wrapperMember.X, wrapperMember.Y, wrapperMember.Z);
        targetPoint = plate2.Plane.GetIntersection(targetPoint, plate2.Plane.Normal);
      }
      else if (param.LocRelatedTo == MemberRelatedTo.Plate)
      {
        AddedParamWrapperPlate wrapperPlate = new AddedParamWrapperPlate(param);
        targetPoint = new MediaPoint3D(wrapperPlate.X, wrapperPlate.Y, wrapperPlate.Z);
      }
      else
      {
        targetPoint = plate2.Plane.GetIntersection(intersectionPoint, plate2.Plane.Normal);
      }
      MediaVector3D rotation = targetPoint - intersectionPoint;
      // Half the reference thickness is added along or against the reference normal. The sign
      // depends on whether the opposite outline point lies at a smaller signed distance from the
      // reference plane than the chosen segment's start.
      MediaVector3D halfThickness = plate2.Plane.Normal * plate2.Thickness / 2.0;
      double startDistance = plate2.Plane.GetSignedDistance(segment3D.StartPoint);
      double otherDistance = plate2.Plane.GetSignedDistance(param.LocLocation == PositionCode.LeftSide ? outline[2].EndPoint : outline[2].StartPoint);
      rotation = rotation + (otherDistance < startDistance ? -halfThickness : halfThickness);
      MediaVector3D addVector;
      if (TryGetEccentricityOffset(addedBeam, param, out addVector))
        rotation = rotation + addVector;
      if (!param.Eccentricity.IsZero(1E-09))
      {
        addVector = plate2.Lcs.AxisY.ToMediaVector();
        addVector = addVector * param.Eccentricity;
        rotation = rotation + addVector;
      }
      if (!rotation.Length.IsZero(1E-09))
        addedBeam.Translate(rotation);
    }

    /// <summary>
    /// Measures the signed angle from the reference normal to the actual normal about vec using
    /// atan2 of the triple product and the dot product, then maps it to [0, 2π). Antiparallel
    /// normals (π) return 0 because the planes are then already parallel.
    /// </summary>
    private static double CrossSectionRotateAngle(IPlate actual, IPlate reference, MediaVector3D vec)
    {
      MediaVector3D vector3D1 = actual.Plane.Normal;
      MediaVector3D vector3D2 = reference.Plane.Normal;
      MediaVector3D vector3D3 = vec;
      double num = Math.Atan2(MediaVector3D.DotProduct(MediaVector3D.CrossProduct(vector3D2, vector3D1), vector3D3), MediaVector3D.DotProduct(vector3D1, vector3D2));
      if (num < 0.0)
        num += 2.0 * Math.PI;
      if (num.IsEqual(Math.PI, 1E-10) || num.IsEqual(-Math.PI, 1E-10))
        return 0.0;
      // Reduces by quarter turns until the result is at most π/2. For example, 200° becomes 110°
      // and then 20°, and 3π/4 becomes π/4.
      while (num > Math.PI / 2.0)
        num -= Math.PI / 2.0;
      return num;
    }

    /// <summary>
    /// Creates welds between the added plate and the reference plate. The layout depends on the
    /// location part type: a single edge-to-edge weld for columns, face-contact welds for beams,
    /// and the generic beam-to-plate routine otherwise.
    /// </summary>
    private static void createWeldsForTaggedBeam(IScriptExecutionContext context, IConnectionModel model, ConnectedBeam beam, IAddedMemberParam param)
    {
      IPlate plate = GetPlate(beam, param);
      IPlate referencePlate = param.ReferenceObject as IPlate;
      if (param.LocType == ConnectionPartType.Column)
      {
        bool onOpening;
        ISegment3D referenceSegment = GetPlateSegment(referencePlate, param.PlateEdgeInx, out onOpening);
        IPolyLine3D outline = plate.Region.Outline;
        ISegment3D segment = param.LocLocation == PositionCode.LeftSide ? outline[1] : outline[3];
        Vector3D referenceDirection = referenceSegment.EndPoint - referenceSegment.StartPoint;
        Vector3D direction = segment.EndPoint - segment.StartPoint;
        // A negative dot product means the edges run in opposite directions, so the member segment
        // is reversed to make both weld polylines run the same way.
        if ((referenceDirection | direction) < 0.0)
          segment = segment.GetReversed();
        IWeld weld = model.Connection.AddWeld(context, referencePlate, plate, param.WeldType);
        weld.Orientation = WeldLinePlacemet.WeldLinePlacemetIn3D;
        WeldGeometry weldGeometry = new WeldGeometry();
        PolyLine3D polyLine3D1 = new PolyLine3D(new ISegment3D[1] { referenceSegment });
        PolyLine3D polyLine3D2 = new PolyLine3D(new ISegment3D[1] { segment });
        weldGeometry.PolyLine = polyLine3D1;
        weldGeometry.PolyLine2 = polyLine3D2;
        weld.Geometry = weldGeometry;
        return;
      }
      if (param.LocType == ConnectionPartType.Beam)
      {
        // Beam-type welding requires parallel plates and throws otherwise. Welds are created only
        // when the plates touch, meaning the plane distance equals half the summed thicknesses
        // within 0.005.
        if (PlateExtensions.AreParallel(plate, referencePlate, 1.7453292519057202e-05))
        {
          double distance = plate.Plane.GetSignedDistance(referencePlate.Plane.Origin.ToCIPoint());
          if (Math.Abs(distance).IsEqual(referencePlate.Thickness * 0.5 + plate.Thickness * 0.5, 0.005))
          {
            IPolyLine3D outline = plate.Region.Outline;
            IPolyLine3D referenceOutline = referencePlate.Region.Outline;
            int count = outline.Count;
            int[] indexes = Enumerable.Range(0, count).ToArray<int>();
            // Shift moves geometry from the member plate plane onto the reference plate plane
            // along the member's local Z axis.
            Vector3D shift = distance * plate.Lcs.AxisZ;
            // Every edge of the member outline gets a weld whose first polyline is the edge moved
            // onto the reference plate.
            foreach (int index in indexes)
            {
              if (index < count)
              {
                IPolyLine3D edge = new PolyLine3D(new ISegment3D[1] { outline[index] });
                PolyLine3D movedEdge = new PolyLine3D(edge);
                GeomOperation.Move(movedEdge, shift);
                IWeld weld = model.Connection.AddWeld(context, referencePlate, plate, param.WeldType);
                WeldGeometry weldGeometry = new WeldGeometry();
                weld.Geometry = weldGeometry;
                weldGeometry.PolyLine = movedEdge;
                weldGeometry.PolyLine2 = edge;
              }
            }
            // Each reference-plate edge whose 2D projection into the member plate LCS overlaps the
            // member outline also gets a weld, with the roles of the two plates swapped.
            IPolyLine2D outline2D = GeomOperation.ConvertTo2D(outline, plate.Lcs);
            int referenceCount = referenceOutline.Count;
            foreach (int index in Enumerable.Range(0, referenceCount).ToArray<int>())
            {
              IPolyLine3D edge = new PolyLine3D(new ISegment3D[1] { referenceOutline[index] });
              IPolyLine2D edge2D = GeomOperation.ConvertTo2D(edge, plate.Lcs);
              ClipperController clipper = new ClipperController(5.0, 1E+08, false);
              clipper.Add(outline2D, PolyType.ptClip);
              clipper.Add(edge2D, PolyType.ptSubject);
              if (clipper.Intersection().ToArray<IRegion2D>().Length != 0)
              {
                PolyLine3D movedEdge = new PolyLine3D(edge);
                GeomOperation.Move(movedEdge, shift * -1.0);
                IWeld weld = model.Connection.AddWeld(context, plate, referencePlate, param.WeldType);
                WeldGeometry weldGeometry = new WeldGeometry();
                weld.Geometry = weldGeometry;
                weldGeometry.PolyLine = movedEdge;
                weldGeometry.PolyLine2 = edge;
              }
            }
          }
        }
        else
          throw new InvalidOperationException(MessagesLib_SyneLin_Connections.AddedMember_PlatesNotParallel);
      }
      else
        WeldTools.AddWeldsBetweenConnectedBeamAndPlate(context, model, plate, referencePlate, param.WeldType, (IList<int>) null, false);
    }

    /// <summary>
    /// Returns the non-infill plate at PlateIndex, clamping the index into range. For example,
    /// index 5 with 3 plates returns the last plate. If every plate is infill, the array is empty
    /// and the lookup throws.
    /// </summary>
    private static IPlate GetPlate(
      ConnectedBeam connectedBeam,
      IAddedMemberParam param)
    {
      int index = param.PlateIndex;
      ICollection<IPlate> plates = connectedBeam.Geometry.Plates;
      IPlate[] array = plates.Where<IPlate>((Func<IPlate, bool>) (p => (p.ConnectedObjectTypePart & ConnectedObjectTypePartEnum.INFILL) == 0)).ToArray<IPlate>();
      if (index < 0)
        index = 0;
      else if (index >= array.Length)
        index = array.Length - 1;
      return array[index];
    }

    /// <summary>
    /// Sums EccentricityZ and EccentricityY along the beam's local Z and Y axes. For example, Z = 5
    /// and Y = 0 gives 5 times AxisZ. It returns false, with a zero offset, only when both values
    /// are within 1e-9 of zero.
    /// </summary>
    private static bool TryGetEccentricityOffset(
      ConnectedBeam addedBeam,
      IAddedMemberParam param,
      out MediaVector3D offset)
    {
      bool hasOffset = false;
      offset = default (MediaVector3D);
      if (!param.EccentricityZ.IsZero(1E-09))
      {
        MediaVector3D vector = addedBeam.Lcs.AxisZ.ToMediaVector();
        vector = vector * param.EccentricityZ;
        offset = offset + vector;
        hasOffset = true;
      }
      if (!param.EccentricityY.IsZero(1E-09))
      {
        MediaVector3D vector = addedBeam.Lcs.AxisY.ToMediaVector();
        vector = vector * param.EccentricityY;
        offset = offset + vector;
        hasOffset = true;
      }
      return hasOffset;
    }

    /// <summary>
    /// Resolves a combined edge index. Indices up to the last outline segment select outline edges,
    /// and higher indices continue through the openings' edges in order. For example, with 4
    /// outline edges, index 5 is the second edge of the first opening. An index matching no edge
    /// throws.
    /// </summary>
    public static ISegment3D GetPlateSegment(
      IPlate plate,
      int plateEdgeInx,
      out bool onOpening)
    {
      onOpening = false;
      ISegment3D plateSegment = (ISegment3D) null;
      int openingCount = plate.Region.Openings.Count<IPolyLine3D>();
      int num = plate.Region.Outline.Segments.Count<ISegment3D>() - 1;
      if (openingCount > 0 && plateEdgeInx > num)
      {
        foreach (IPolyLine3D opening in plate.Region.Openings)
        {
          foreach (ISegment3D edge in opening.Segments)
          {
            ++num;
            if (num == plateEdgeInx)
            {
              plateSegment = edge;
              onOpening = true;
              break;
            }
          }
        }
      }
      else if (plateEdgeInx <= num)
        plateSegment = plate.Region.Outline[plateEdgeInx];
      if (plateSegment == null)
        throw new InvalidOperationException("No plate segment found!");
      return plateSegment;
    }
  }
}
