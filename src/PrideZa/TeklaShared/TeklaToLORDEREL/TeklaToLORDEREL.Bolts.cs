/*
 * Converts Tekla bolt groups and beam profiles into exchange-model objects. AddBolts walks the
 * bolt groups of one connection descriptor and reads each group's report properties. It scales
 * lengths from millimetres to metres and appends a BoltGrid, with its positions and bolted part
 * ids, to the connection added last to the open model. TeklaToLORDEREL_CSS returns a cross-section
 * for a beam, reusing a cached or already present one before it builds and registers a new one.
 * Both rely on fields shared across the partial class: the property name lists, their keys and the
 * cross-section cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using TSM = Tekla.Structures.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using App.Singletons;



namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {

        /// <summary>
        /// Inserts all bolts
        /// </summary>
        /// <param name="openModel"></param>
        /// <param name="conDescriptor"></param>
        public void AddBolts(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // Grid ids restart at 1 on every call, so they are unique only among the grids added
            // by one call.
            int bolt_id = 1;
            // add bolts to the connection
            
            foreach (var bolt in conDescriptor.Bolts.Values)
            {

                // get bolt properties
                Hashtable userProperties_Values = new Hashtable();
                // The string report values land in the hashtable under their property names. The
                // returned flag is not consulted, so a missing name simply reads back as null
                // below.
                bool hasProperty = bolt.GetStringReportProperties(boltPropertyNames, ref userProperties_Values);
                string shape = (string)userProperties_Values[profileNameKey];
                string bshape = (string)userProperties_Values[alternateProfileNameKey];


                // When the first name is null or empty, the alternate name is used instead; both
                // may still be null.
                if (string.IsNullOrEmpty(shape))
                {
                    shape = bshape;
                }
                shape = NormalizeBoltName(shape);

                Hashtable userDoubleProperties_Values = new Hashtable();
                bool hasDoubleProperty = bolt.GetDoubleReportProperties(boltDimensionNames, ref userDoubleProperties_Values);

                // Report values are in millimetres and the exchange model uses metres, so every
                // length is scaled by 0.001. For example, a size of 20 becomes 0.02. BoltSize is a
                // diameter, not an area, so no tensile stress area is passed (0) and the project
                // factory works it out from the diameter.
                double area = 0;
                // The cast unboxes the reported value, so a bolt with no value under this key
                // makes the cast throw. Every other size below is derived from this one number.
                // For a reported 20, Diameter is 0.02, HeadDiameter and DiagonalHeadDiameter are
                // 0.034, HeadHeight and NutThickness are 0.012, and BoreHole is 0.021 (0.02 plus
                // 0.001).
                double tensileStrength = 0.001 * ((double)userDoubleProperties_Values[boltDiameterKey]);
                double fub = 1.7 * tensileStrength;
                double fyb = fub;
                double nutHeight = 0.6 * tensileStrength;
                double length = tensileStrength + 0.001;
                double washerThickness = 0.6 * tensileStrength;

                //get coordinate system of the bolt group
                CoordinateSystem coordinateSystem = bolt.GetCoordinateSystem();
                System.Windows.Media.Media3D.Point3D origin = TeklaExtensions.ToPoint3D(coordinateSystem.Origin);
                Vector vDir1 = coordinateSystem.AxisX;
                Vector vDir2 = coordinateSystem.AxisY;
                // The third axis is the cross product of X and Y, the normal of the group's X-Y
                // plane. Axes are direction vectors, so unlike the origin and positions they are
                // not scaled.
                Vector vDir3 = Vector.Cross(coordinateSystem.AxisX, coordinateSystem.AxisY);

                BoltGrid boltGrid = new BoltGrid
                {
                    Id = bolt_id++,
                    ConnectedPartIds = new List<string>(),
                    Diameter = tensileStrength,
                    HeadDiameter = fub,
                    DiagonalHeadDiameter = fyb,
                    HeadHeight = nutHeight,
                    BoreHole = length,
                    NutThickness = washerThickness,
                    TensileStressArea = area,
                    Material = shape,
                    Standard = bshape,
                    Shear = BoltShearType.FixedThread,
                    Origin = new Point3D { X = origin.X * 0.001, Y = origin.Y * 0.001, Z = origin.Z * 0.001 },
                    AxisX = new Vector3D { X = vDir1.X, Y = vDir1.Y, Z = vDir1.Z },
                    AxisY = new Vector3D { X = vDir2.X, Y = vDir2.Y, Z = vDir2.Z },
                    AxisZ = new Vector3D { X = vDir3.X, Y = vDir3.Y, Z = vDir3.Z },
                };


                foreach (Point bp in bolt.BoltPositions)
                {
                    List<Point3D> listPoints = boltGrid.Positions;
                    // Positions is created on the first point, so a group with no positions leaves
                    // it as it was set on the new grid.
                    if (listPoints == null) { listPoints = new List<Point3D>(); boltGrid.Positions = listPoints; }
                    Point3D P = new Point3D
                    {
                        X = bp.X * 0.001,
                        Y = bp.Y * 0.001,
                        Z = bp.Z * 0.001
                    };
                    listPoints.Add(P);
                }
                //ids of the bolted parts
                int firstPartId, secondPartId;

                // The two primary parts always come first in ConnectedPartIds, the part being
                // bolted before the part bolted to.
                firstPartId = bolt.PartToBeBolted.Identifier.ID;
                secondPartId = bolt.PartToBoltTo.Identifier.ID;
                boltGrid.ConnectedPartIds.Add(firstPartId.ToString());
                boltGrid.ConnectedPartIds.Add(secondPartId.ToString());


                //other bolted parts
                if (bolt.GetOtherPartsToBolt() != null)
                {
                    var components = bolt.GetOtherPartsToBolt().GetEnumerator();
                    while (components.MoveNext())
                    {
                        // Entries that are not Part objects become null through the as cast and
                        // are skipped by the is check.
                        Part part = components.Current as Part;
                        if (part is Part)
                        {
                            List<string> connectedPartIds = boltGrid.ConnectedPartIds;
                            int partId = part.Identifier.ID;
                            connectedPartIds.Add(partId.ToString());
                        }
                    }
                }

                // Grids go to the last connection in the model, so the caller must add this
                // descriptor's connection before calling AddBolts; with no connections the index
                // is -1 and the lookup fails.
                List<BoltGrid> list_nut_paths = openModel.Connections[openModel.Connections.Count - 1].BoltGrids;
                if (list_nut_paths == null)
                {
                    list_nut_paths = new List<BoltGrid>();
                    openModel.Connections[openModel.Connections.Count - 1].BoltGrids = list_nut_paths;
                }
                list_nut_paths.Add(boltGrid);
            }
        }
        /// <summary>
        /// Compares the name against a chain of resource strings in order, and the first match
        /// replaces it with that resource string. A name that matches none, including null, is
        /// returned as it came.
        /// </summary>
        private static string NormalizeBoltName(string shape)
        {
            if (string.Equals(shape, ResourceStrings.GetString(7140)))
            {
                shape = ResourceStrings.GetString(7140);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7147)))
            {
                shape = ResourceStrings.GetString(7147);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7154)))
            {
                shape = ResourceStrings.GetString(7154);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7161)))
            {
                shape = ResourceStrings.GetString(7161);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7168)))
            {
                shape = ResourceStrings.GetString(7168);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7175)))
            {
                shape = ResourceStrings.GetString(7175);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7184)))
            {
                shape = ResourceStrings.GetString(7184);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7193)))
            {
                shape = ResourceStrings.GetString(7193);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7204)))
            {
                shape = ResourceStrings.GetString(7204);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7213)))
            {
                shape = ResourceStrings.GetString(7213);
            }
            else if (string.Equals(shape, ResourceStrings.GetString(7224)))
            {
                shape = ResourceStrings.GetString(7224);
            }

            return shape;
        }

        /// <summary>
        /// Static, so the list behind it is shared by every converter instance.
        /// </summary>
        public static List<RelationWeldBentPlate> relationWeldBentPlates
        {
            get { return relationWeldBentPlateList; }
            set { relationWeldBentPlateList = value; }
        }

        /// <summary>
        /// Looks up in three steps. It tries the cache keyed by material plus profile string, then
        /// a model cross-section whose name equals the profile string, then builds a new
        /// cross-section for the beam. The second step matches on the profile alone, so a section
        /// found there is also cached under this beam's material key.
        /// </summary>
        public CrossSection TeklaToLORDEREL_CSS(OpenModel openStructModel, global::Tekla.Structures.Model.Beam beam)
        {
            string material = beam.Material.MaterialString;
            string profilstring = beam.Profile.ProfileString;

            if (crossSectionCache.ContainsKey(material + profilstring))
            {
                CrossSection cs;
                crossSectionCache.TryGetValue(material + profilstring, out cs);
                return cs;
            }
            else if (openStructModel.CrossSection.Exists(csString => csString.Name == profilstring))
            {
                CrossSection existing = openStructModel.CrossSection.Find(csString => csString.Name == profilstring);
                crossSectionCache.Add(material + profilstring, existing);
                return existing;
            }
            else
            {
                CrossSection css = TeklaToLORDEREL_CSSToSend(openStructModel, beam);

                // Each type is checked separately, and only results of these three types are added
                // to the model. A result of another type is still cached and returned, so later
                // calls hit the cache and it is not added then either.
                var RBrecstan = css as CrossSectionGeneralColdFormed;

                if (RBrecstan != null)
                    openStructModel.CrossSection.Add(RBrecstan);

                CrossSectionParameter recparam = css as CrossSectionParameter;
                if (recparam != null)
                    openStructModel.CrossSection.Add(recparam);

                CrossSectionComponent CSC = css as CrossSectionComponent;
                if (CSC != null)
                    openStructModel.CrossSection.Add(CSC);



                // Caching here means each material-profile key is built at most once while the
                // cache holds it. The ContainsKey check above keeps Add from meeting a duplicate
                // key.
                crossSectionCache.Add(material + profilstring, css);

                return css;
            }
        }
    }
}
