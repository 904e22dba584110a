/*
 * Builds negative-plate (opening) models from Advance Steel objects named by a semicolon-separated
 * id. The object is looked up by the second id part if one exists, otherwise by the first. Its
 * kind then picks one of three branches: multi-contour notch, plate, or beam notch with a pad
 * profile. Each branch fills a PlateWrapper through the shared PlateBimFactory and registers its
 * origin as a point id through the Client. Any other object, or a notch whose pad profile has no
 * surfaces, gives null.
 */
using System;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using AcAp = Autodesk.AdvanceSteel.Modelling;
using AcCad = Autodesk.AdvanceSteel.CADAccess;
using AcGeo = Autodesk.AdvanceSteel.Geometry;
using CiGeo = CI.Geometry3D;
using OmGeo = SyneLin.OpenModel.Geometry3D;

namespace Singletons
{
    internal class NegativePlateFactory : BimObjectProvider<PrideZa.BimApi.IIdeaNegativePlate>
    {
        /// <summary>
        /// Factory filling the plate data from the Advance Steel objects.
        /// </summary>
		private PlateBimFactory plateFactory;

        public NegativePlateFactory(ModelClient client, PlateBimFactory plateFactory)
            : base(client)
        {
            this.plateFactory = plateFactory;
        }
		
        public override PrideZa.BimApi.IIdeaNegativePlate Create(string id)
        {
            // "a;b" splits to ["a","b"], while an id without ';' gives a single element.
            string[] splitId = id.Split(';');

            // get the object for the first id, the second is the hole opening id
            var obj = Client.GetItemByHandler(splitId[0]);
            // The second part replaces the first lookup, so obj is the opening object rather than
            // its host.
            if (splitId.Length > 1)
            {
                obj = Client.GetItemByHandler(splitId[1]);
            }

            // try to process the multicontour hole
            if (obj != null && obj.IsKindOf(AcCad.FilerObject.eObjectType.kBeamMultiContourNotch))
            {
                var plateModel = new PlateWrapper(id);
                AcAp.BeamMultiContourNotch beamMultiContourNotch = obj as AcAp.BeamMultiContourNotch;
                double startElevation = beamMultiContourNotch.StartCutElevation;
                // The absolute value keeps the height positive when the end elevation lies below
                // the start. For example, start 40 and end 10 give 30 before Units.ToMeters.
                double height = Units.ToMeters(Math.Abs(beamMultiContourNotch.EndCutElevation - startElevation));
                plateFactory.WritePlateOutline(Client.GetBeamMultiContourNotchPolygon(splitId[0], splitId[1]), plateModel);
                var lcs = plateModel.LocalCoordinateSystem as OmGeo.CoordSystemByVector;
                AcGeo.Vector3d normal = new AcGeo.Vector3d(lcs.VecZ.X, lcs.VecZ.Y, lcs.VecZ.Z);
                // The outline's local Z axis is the offset direction; the origin is first moved by
                // the start elevation along it.
                AcGeo.Vector3d moveVec = normal.Normalize();
                moveVec = moveVec * startElevation;
                AcGeo.Point3d origin = new AcGeo.Point3d(
                    Units.FromMeters(plateModel.Origin.Vector.X),
                    Units.FromMeters(plateModel.Origin.Vector.Y),
                    Units.FromMeters(plateModel.Origin.Vector.Z));
                origin = origin + moveVec;
                AcGeo.Vector3d centerVec = normal.Normalize();
                // Thickness here is still the value set by WritePlateOutline, so this must run
                // before it is overwritten with height. For example, height 0.03 and thickness
                // 0.01 shift the origin by 0.01 in meters.
                centerVec = centerVec * Units.FromMeters((height - plateModel.Thickness) / 2.0);
                origin = origin + centerVec;
                plateModel.OriginNo = Client.GetPointId(origin);
                plateModel.Thickness = height;
                return plateModel;
            }

            // shape on face
            if (obj != null && obj.IsKindOf(AcCad.FilerObject.eObjectType.kPlate))
            {
                AcAp.Plate plate = obj as AcAp.Plate;
                var plateModel = new PlateWrapper(id);

                // The result of TryExtractPlate is not checked, so the wrapper is returned
                // whatever it reports.
                plateFactory.TryExtractPlate(plate, plateModel);
                return plateModel;
            }

            // use the bbox from PadProfile
            if (obj != null && obj.IsKindOf(AcCad.FilerObject.eObjectType.kBeamNotchEx))
            {
                AcAp.BeamNotchEx beamNotchEx = obj as AcAp.BeamNotchEx;
                // Notches with an empty pad profile skip this branch and end in the null return.
                if (beamNotchEx.PadProfile.Surfaces.Length > 0)
                {
                    var plateModel = new PlateWrapper(id);
                    // A plate is built from the first pad surface so the plate extraction path can
                    // fill the outline.
                    var f = AcAp.Plate.Create(beamNotchEx.PadProfile.Surfaces[0]);
                    plateFactory.TryExtractPlate(f, plateModel);
                    var notchBbox = beamNotchEx.PadProfile.ReferenceVolume;
                    AcGeo.Point3d p1;
                    AcGeo.Vector3d x;
                    AcGeo.Vector3d y;
                    AcGeo.Vector3d z;
                    notchBbox.GetCoordSystem(out p1, out x, out y, out z);
                    var max = new AcGeo.Vector3d(p1);
                    // The matrix is built from the bounding volume's corner, converted with
                    // Units.ToMeters, and its three axes.
                    CiGeo.Matrix44 matrix = GeometryUtils.ToMatrix(
                    Math3d.WcsToUcsMatrix(
                        new CiGeo.Vector3D(Units.ToMeters(max.X), Units.ToMeters(max.Y), Units.ToMeters(max.Z)),
                        new CiGeo.Vector3D(x.X, x.Y, x.Z),
                        new CiGeo.Vector3D(y.X, y.Y, y.Z),
                        new CiGeo.Vector3D(z.X, z.Y, z.Z)));
                    // The notch rotation is applied about the volume's Z axis before the axes are
                    // copied into the local system.
                    matrix.Rotate(beamNotchEx.RotationAngle, matrix.AxisZ);
                    // This temporary origin at the corner is read back below and replaced by the
                    // shifted point.
                    plateModel.OriginNo = Client.GetPointId(p1);

                    var lcs = new OmGeo.CoordSystemByVector();
                    CiGeo.Vector3D axis = matrix.AxisX;
                    lcs.VecX = new OmGeo.Vector3D() { X = axis.DirectionX, Y = axis.DirectionY, Z = axis.DirectionZ };
                    axis = matrix.AxisY;
                    lcs.VecY = new OmGeo.Vector3D() { X = axis.DirectionX, Y = axis.DirectionY, Z = axis.DirectionZ };
                    axis = matrix.AxisZ;
                    lcs.VecZ = new OmGeo.Vector3D() { X = axis.DirectionX, Y = axis.DirectionY, Z = axis.DirectionZ };
                    plateModel.LocalCoordinateSystem = lcs;

                    AcGeo.Vector3d halfDepth = new AcGeo.Vector3d(lcs.VecZ.X, lcs.VecZ.Y, lcs.VecZ.Z);
                    // Depth is taken as absolute so the half-depth step always points along +Z of
                    // the local system.
                    halfDepth = halfDepth * (Math.Abs(beamNotchEx.Depth) * 0.5);
                    AcGeo.Vector3d center = new AcGeo.Vector3d(Client.GetPoint3D(plateModel.OriginNo)) + halfDepth;
                    plateModel.OriginNo = Client.GetPointId(new AcGeo.Point3d(center.X, center.Y, center.Z));
                    plateModel.Thickness = Units.ToMeters(Math.Abs(beamNotchEx.Depth));
                    return plateModel;
                }
            }

            // Reached for unrecognised kinds, missing objects, or pad profiles without surfaces.
            return null;
        }
    }
}
