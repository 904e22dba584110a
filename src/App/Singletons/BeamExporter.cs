/*
 * Turns an exported model object into a Tekla beam, or resolves it to the beam already produced
 * for the member it refers to. ConnectedMember and BeamData inputs are looked up in the export
 * context's source model and redirected to the Beam made for the matching member. A Member1D gets
 * its profile, material, end points, rotation and eccentricities from its section assignment and
 * from its first and last reference elements. The beam is built in a local transformation plane,
 * which stays set as current on the model's work plane handler after the method returns.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin.Exporters;
using PrideZa.TeklaStructuresPlugin.Utilities;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Catalogs.Sections;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using CoordinateSystem = Tekla.Structures.Geometry3d.CoordinateSystem;

namespace App.Singletons;

internal class BeamExporter: IExporter
{
  private readonly IExportContext _exportContext;
  
  public BeamExporter(IExportContext exportContext)
  {
    _exportContext = exportContext;
  }

  private static readonly IIdeaLogger _ideaLogger = Log.ForContext("MemberExporter", default(LoggerCreationOptions));

  /// <summary>
  /// Returns null when the input is none of the three handled types, or when the first reference
  /// element's segment has no CoordSystemByVector local system.
  /// </summary>
  public object? GetTeklaStructureObject(object? no)
  {
    LibraryProfileItem? _profileItem = null;
    MaterialItem? _profileMaterial = null;
    // Rotation accumulates in degrees: the local X axis angle plus element rotations.
    double _rotationX = 0.0;
    double _localOffsetX = 0.0;
    double _localOffsetY = 0.0;
    // Built only from the first element's CoordSystemByVector; it supplies the plane the beam is
    // created in.
    CI.Geometry3D.IMatrix44? attCs = null;

    if (no is ConnectedMember connectedMember)
    {
      var member = _exportContext.Source.GetById(connectedMember.ObjectId.Id) as Member1D;
      return _exportContext.GetTeklaStructureObject<Beam>(member);
    }


    var beamData = no as BeamData;
    if (beamData is not null)
    {
      // Compression bars resolve through their connected member id instead of the connection
      // point.
      if (beamData.IsCompressionBar)
      {
        var member = _exportContext.Source.GetById(beamData.ConnectedMemberId.Id) as Member1D;
        return _exportContext.GetTeklaStructureObject<Beam>(member);
      }

      // Matches by id among the members of the connection point for ActualConnectionData; Find
      // yields null when no member matches.
      var connectionPoint = _exportContext.GetConnectionPoint(_exportContext.ActualConnectionData);

      var matchingMember = connectionPoint.ConnectedMembers.Find(c => c.Id == beamData.Id);
      return _exportContext.GetTeklaStructureObject<Beam>(matchingMember);
    }

    var beam = no as Member1D;
    if (beam is not null)
    {
      Point? start = null;
      Point? end = null;
      if (beam.SectionAssignment != null)
      {
        var sec = _exportContext.Source.GetById(beam.SectionAssignment.Id);
        _profileItem = _exportContext.GetTeklaStructureObject<LibraryProfileItem>(sec);
        _profileMaterial = _exportContext.GetTeklaStructureObject<MaterialItem>(sec);
      }

      // First() throws if the member has no reference elements.
      var be = _exportContext.Source.GetById(beam.ReferenceElements.First().Id) as Element1D;
      if (be is not null)
      {
        // A section assignment on the member wins; otherwise the first element's begin
        // cross-section supplies profile and material.
        if (_profileItem is null)
        {
          var dataClassifier = _exportContext.Source.GetById(be.CrossSectionBegin.Id);
          _profileItem = _exportContext.GetTeklaStructureObject<LibraryProfileItem>(dataClassifier);
          _profileMaterial = _exportContext.GetTeklaStructureObject<MaterialItem>(dataClassifier);
        }

        var ad = _exportContext.Source.GetById(be.CoordSystem.Id) as LineSegment3D;
        if (ad is not null)
        {
          var sp = _exportContext.Source.GetById(ad.StartPoint.Id) as Point3D;
          if (sp is not null)
          {
            start = _exportContext.GetTeklaStructureObject<Point>(sp);
          }

          if (ad.LocalCoordSystem is CoordSystemByVector coordSystemByVector)
          {
            // Origin is the segment start point; the three axes come from the XY, YZ and XZ
            // vectors of the local system.
            attCs = new CI.Geometry3D.Matrix44(
              new CI.Geometry3D.Point3D(start.X, start.Y, start.Z),
              new CI.Geometry3D.Vector3D(coordSystemByVector.XY.X, coordSystemByVector.XY.Y, coordSystemByVector.XY.Z),
              new CI.Geometry3D.Vector3D(coordSystemByVector.YZ.X, coordSystemByVector.YZ.Y, coordSystemByVector.YZ.Z),
              new CI.Geometry3D.Vector3D(coordSystemByVector.XZ.X, coordSystemByVector.XZ.Y, coordSystemByVector.XZ.Z));

            _rotationX += UnitExtensions.RadiansToDegrees(attCs.GetAngle(attCs, CI.Geometry3D.Axis.X));
          }
        }

        // Eccentricity Ey becomes the depth offset and Ez the plane offset, in millimetres.
        _rotationX += UnitExtensions.RadiansToDegrees(be.RotationRx);
        _localOffsetX = UnitExtensions.ToMillimetres(be.EccentricityEy);
        _localOffsetY = UnitExtensions.ToMillimetres(be.EccentricityEz);
      }

      // For a single-element member this is the same element as the first.
      var bb = _exportContext.Source.GetById(beam.ReferenceElements.Last().Id) as Element1D;
      if (bb is not null)
      {
        // Only reached when neither the section assignment nor the first element gave a profile;
        // uses the end cross-section.
        if (_profileItem is null)
        {
          var dataClassifier = _exportContext.Source.GetById(bb.CrossSectionEnd.Id);
          _profileItem = _exportContext.GetTeklaStructureObject<LibraryProfileItem>(dataClassifier);
          _profileMaterial = _exportContext.GetTeklaStructureObject<MaterialItem>(dataClassifier);
        }


        var ae = _exportContext.Source.GetById(bb.CoordSystem.Id) as LineSegment3D;
        if (ae is not null)
        {
          var ep = _exportContext.Source.GetById(ae.EndPoint.Id) as Point3D;
          if (ep is not null)
          {
            end = _exportContext.GetTeklaStructureObject<Point>(ep);
          }
        }

        // The last element's rotation counts only if nothing was accumulated, e.g. 0° so far and
        // RotationRx 0.5 rad gives about 28.65°.
        if (MathUtil.ApproxEqual(_rotationX, 0, 1e-10))
        {
          _rotationX += UnitExtensions.RadiansToDegrees(bb.RotationRx);
        }

        // The last element's eccentricities replace those taken from the first element.
        _localOffsetX = UnitExtensions.ToMillimetres(bb.EccentricityEy);
        _localOffsetY = UnitExtensions.ToMillimetres(bb.EccentricityEz);
      }

      if (attCs is null)
      {
        return null;
      }

      var coordinateSystem = new CoordinateSystem();
      coordinateSystem.AxisX = attCs.AxisX.ToTeklaVector();
      coordinateSystem.AxisY = attCs.AxisY.ToTeklaVector();
      coordinateSystem.Origin = attCs.Origin.ToTeklaPoint();

      var origin = start.ToPoint3D();
      // Length is the straight distance between the world start and end points.
      var length = (end.ToPoint3D() - origin).Magnitude;
      var direction = new CI.Geometry3D.Vector3D(attCs.AxisX);

      // The local X axis is expressed in the local system and normalised, so translating the
      // origin by direction times length gives the far end.
      var localDirection = attCs.TransformToLCS(direction);
      direction = localDirection.Normalize;

      var startPoint = new CI.Geometry3D.Point3D(0, 0, 0);
      CI.Geometry3D.GeomOperation.Translate(startPoint, direction * length);

      var orig = new Point(0, 0, 0);
      var target = startPoint.ToTeklaPoint();

      _exportContext.TeklaModel.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane(coordinateSystem));
      // The beam runs from the local origin to the computed far point, so its start point
      // lies at the origin.
      var teklaBeam = new Beam(orig, target);


      teklaBeam.Profile.ProfileString = _profileItem.ProfileName;
      teklaBeam.Material.MaterialString = _profileMaterial.MaterialName;
      teklaBeam.Position.RotationOffset = _rotationX;

      // Shifts the offsets by the profile centroid, e.g. a centroid at (0, 50) mm with zero
      // eccentricity gives a depth offset of -50.
      var centerPoint = GetProfileCenterPoint(_profileItem);
      _localOffsetX -= centerPoint.Y;
      _localOffsetY += centerPoint.X;

      teklaBeam.Position.DepthOffset = _localOffsetX;
      teklaBeam.Position.PlaneOffset = _localOffsetY;
      teklaBeam.Position.Depth = Position.DepthEnum.MIDDLE;
      teklaBeam.Position.Plane = Position.PlaneEnum.MIDDLE;

      return teklaBeam;
    }

    return null;
  }

  /// <summary>
  /// Computes the centroid of the profile cross-section at position 0, working in metres and
  /// returning millimetres; returns the origin when there is no cross-section.
  /// </summary>
  private Point GetProfileCenterPoint(LibraryProfileItem profileItem)
  {
    Point point = new Point();
    CrossSection crossSect = profileItem.GetCrossSection(0.0);

    List<CrossSectionPoint> collection = crossSect?.ToList();
    if (collection != null)
    {
      List<System.Windows.Point> list = new List<System.Windows.Point>();
      foreach (Tekla.Structures.Catalogs.CrossSectionPoint point2 in collection)
      {
        var p = new System.Windows.Point(UnitExtensions.ToMetres(point2.X), UnitExtensions.ToMetres(point2.Y));
        list.Add(p);
      }

      CI.Geometry2D.Polygon2D polygon = new CI.Geometry2D.Polygon2D(list);
      // The polygon is closed before its section characteristics are read.
      polygon.Close();

      CI.Geometry2D.Characteristics.Characteristics characteristics = default;
      polygon.GetCharacteristics(ref characteristics);

      point = new Point(UnitExtensions.ToMillimetres(characteristics.CentroidX),
        UnitExtensions.ToMillimetres(characteristics.CentroidY), 0);
    }

    return point;
  }
}
