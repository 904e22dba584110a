/*
 * Translates Advance Steel model data into an OpenModel: materials, beam cross sections, bolt
 * patterns and beam end cuts. Material lookups first match an Advance Steel material by grade
 * string. They then reuse an entry already in the OpenModel's steel or concrete lists, and
 * otherwise load one from Advance Steel. Results go into the name-keyed dictionary
 * cc7173324291a6b657c478796d60cd65c, which both material methods share. Sections are cached by
 * shape plus material, so each combination adds one cross section to the model. Bolts are appended
 * to the model's last connection, and lengths and coordinates are scaled by 0.001 throughout.
 */
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel.Geometry3D;
using System;
using System.Linq;
using SyneLin.OpenModel.Section;
using System.Collections.Generic;
using ASRepository;
using ASDataObjects;
using SyneLin.OpenModel.Material;
using Vector = SyneLin.OpenModel.Geometry3D.Vector3D;
using Point = SyneLin.OpenModel.Geometry3D.Point3D;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        #region Materials

        public ASDataObjects.AstorBase.Material GetASMaterial(string matName)
        {
            // Reads every Material record from the main database; the -1 argument is passed as is.
            var repo = RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>(eDatabase.kMain, -1);

            // Matches on GradeString and returns the first hit, or null when no grade matches,
            // including for a null or empty request.
            return (from material in repo
                    where material.GradeString == matName
                    select material).FirstOrDefault();
        }

        /// <summary>
        /// Gets material by name
        /// </summary>
        /// <param name="beamMaterial"></param>
        /// <returns>not null</returns>
        protected SyneLin.OpenModel.Material.Material GetMaterial2(SyneLin.OpenModel.OpenModel openStructModel, string beamMaterial)
        {
            // The request is matched by grade, but the cache below is keyed by the material's
            // Name, so two grades resolving to one Name share an entry.
            var aSMaterial = GetASMaterial(beamMaterial);
            if (aSMaterial == null)
            {
                SyneLin.OpenModel.Material.Material m;
                // Unknown grade: the raw requested string is the cache key, so repeated misses
                // load from Advance Steel only once per string.
                if (!cc7173324291a6b657c478796d60cd65c.TryGetValue(beamMaterial, out m))
                {
                    // load material from AS
                    m = LoadMaterialFromAS(openStructModel, beamMaterial);
                    cc7173324291a6b657c478796d60cd65c.Add(beamMaterial, m);
                }
                return m;
            }
            else
            {
                SyneLin.OpenModel.Material.Material m;
                // A cache hit skips both model searches and the warning, so the warning fires at
                // most once per material Name.
                if (!cc7173324291a6b657c478796d60cd65c.TryGetValue(aSMaterial.Name, out m))
                {
                    // get LORDEREL preffered material first
                    m = openStructModel.MatSteel.Find(ms => ms.Name == aSMaterial.Name);
                    if (m == null)
                    {
                        // get LORDEREL preffered material first
                        m = openStructModel.MatConcrete.Find(mc => mc.Name == aSMaterial.Name);
                    }

                    if (m == null)
                    {
                        // load material from AS
                        m = LoadMaterialFromAS(openStructModel, aSMaterial);

                        // Reports the originally requested name, not the resolved Name, with a
                        // fixed warning identifier.
                        WarningEvent(new Guid("2b1440c6-37ce-4d97-af00-556d986c42a9"), beamMaterial);
                    }
                    // Add cannot collide here because TryGetValue just failed for this key.
                    cc7173324291a6b657c478796d60cd65c.Add(aSMaterial.Name, m);
                }
                return m;
            }
        }

        protected SyneLin.OpenModel.Material.Material GetConceteMaterial(
            SyneLin.OpenModel.OpenModel openStructModel,
            string concreteMaterial)
        {
            // An unknown grade makes m null; that case is handled the same way as in GetMaterial2.
            var m = GetASMaterial(concreteMaterial);
            if (m == null)
            {
                return GetMaterial2(openStructModel, concreteMaterial);
            }
            SyneLin.OpenModel.Material.Material matConc;
            // Shares the cache with GetMaterial2, so if GetMaterial2 ran first for this Name, its
            // entry is returned even when it is not concrete.
            if (!cc7173324291a6b657c478796d60cd65c.TryGetValue(m.Name, out matConc))
            {
                // Only the concrete list is searched; a steel material of the same Name in the
                // model is ignored.
                SyneLin.OpenModel.Material.MatConcrete concrete = openStructModel.MatConcrete.Find(mc => mc.Name == m.Name);
                if (concrete == null)
                {
                    // load material from AS
                    concrete = LoadConcreteMaterialFromAS(openStructModel, m);
                }
                matConc = concrete;
                cc7173324291a6b657c478796d60cd65c.Add(m.Name, matConc);
            }
            return matConc;
        }

        #endregion

        #region Sections

        /// <summary>
        /// Converts section of beam to LORDEREL SyneLin.OpenModel.Section.SectionDescription.
        /// Saves converted section to the cache.  
        /// </summary>
        public CSStParameter ASToLORDEREL_CSS2(ref SyneLin.OpenModel.OpenModel openStructModel, Autodesk.AdvanceSteel.Modelling.Beam beam)
        {
            string strPSec = beam.ProfSectionType;
            string strMaterial = beam.Material;
            // Key is the profile's shape followed by the material string, e.g. shape "HEA200" and
            // material "S235" give "HEA200S235".
            string strSecName = $"{GetAstorbaseParameters(GetBaseParameters(strPSec)).Shape}{strMaterial}";

            CSStParameter param;
            // A hit returns the shared parameter object, so beams with the same shape and material
            // use one cross section instance.
            if (c260ed88cf67eab55526538e448c0e6f3.TryGetValue(strSecName, out param))
            {
                return param;
            }

            // Convert Advance Steel section to LORDEREL section and saves in the cache
            param = new CSStParameter();
            param.FromAdvanceSteelObject(beam);
            param.CrossSection = Create_Section(openStructModel, beam);
            // The section is added to the model only on a cache miss, so each key contributes
            // exactly one cross section.
            openStructModel.CrossSection.Add(param.CrossSection);
            c260ed88cf67eab55526538e448c0e6f3[strSecName] = param;

            return param;
        }
        #endregion Sections

        #region Bolts
        public void AddBolt(SyneLin.OpenModel.OpenModel openModel, ScrewBoltPattern bolt)
        {
            // Each bolt grid takes the current counter value as Id and then increments it. Sizes
            // are scaled by 0.001, the bore hole is screw diameter plus hole tolerance, and the
            // diagonal head diameter reuses the head diameter.
            var bt = new BoltGrid()
            {
                Id = cbb43e6114bf71c00e491a518acf3a5ef++,
                ConnectedPartIds = new List<string>(),
                Diameter = bolt.ScrewDiameter * 0.001,
                HeadDiameter = bolt.HeadDiameter * 0.001,
                DiagonalHeadDiameter = bolt.HeadDiameter * 0.001,
                HeadHeight = bolt.HeadHeight * 0.001,
                BoreHole = (bolt.ScrewDiameter + bolt.HoleTolerance) * 0.001,
                TensileStressArea = new BoltTensileStressArea().GetArea(bolt.Grade.ToString(), bolt.ScrewDiameter, true),
                NutThickness = bolt.NutHeight * 0.001,
                AnchorLen = bolt.ScrewLength * 0.001,
                Material = bolt.Material,
                Standard = bolt.Standard,
                BoltInteraction = BoltShearType.Bearing
            };

            #region plates
            Point3d dg1;
            Vector3d v1, v2, v3;

            // The pattern's coordinate system gives the grid origin (scaled) and its three axes,
            // which are copied unscaled as directions.
            bolt.CS.GetCoordSystem(out dg1, out v1, out v2, out v3);

            bt.Origin = new Point()
            {
                X = dg1.x * 0.001,
                Y = dg1.y * 0.001,
                Z = dg1.z * 0.001
            };

            bt.AxisX = new Vector()
            {
                VX = v1.x,
                VY = v1.y,
                VZ = v1.z
            };
            bt.AxisY = new Vector()
            {
                VX = v2.x,
                VY = v2.y,
                VZ = v2.z
            };
            bt.AxisZ = new Vector()
            {
                VX = v3.x,
                VY = v3.y,
                VZ = v3.z
            };

            #endregion plates

            Point3d[] basePoints;
            // Each base point becomes one bolt position, scaled by 0.001; the positions list is
            // created only when there is at least one point.
            bolt.GetBasePoints(out basePoints);

            foreach (var asPoint in basePoints)
            {
                var ap = new Point()
                {
                    X = asPoint.x * 0.001,
                    Y = asPoint.y * 0.001,
                    Z = asPoint.z * 0.001
                };

                if (bt.Positions == null)
                {
                    bt.Positions = new List<Point>();
                }

                bt.Positions.Add(ap);
            }

            IEnumerable<ObjectId> connectedIds;
            bolt.GetConnectedObjects(out connectedIds, bolt.AssemblyLocation);

            foreach (var id in connectedIds.ToArray())
            {
                // Every connected object is identified by its RandomID as text. Plates append
                // their object mark, e.g. RandomID 12345 with mark "P1" gives "12345P1".
                FilerObject filerObject = FilerObject.GetFilerObjectByHandle(id.Handle);
                long rnd = filerObject.RandomID;
                string partName = rnd.ToString();

                var plate = filerObject as Autodesk.AdvanceSteel.Modelling.Plate;
                if (plate != null)
                {
                    rnd = plate.RandomID;
                    partName = rnd.ToString() + plate.GetObjectMark();
                }

                if (bt.ConnectedPartIds == null)
                {
                    bt.ConnectedPartIds = new List<string>();
                }

                bt.ConnectedPartIds.Add(partName);
            }

            // The grid goes to the most recently added connection. An empty Connections list makes
            // this index -1 and throws, so a connection must exist first.
            var connection = openModel.Connections[openModel.Connections.Count - 1];
            List<BoltGrid> boltGrids = connection.BoltGrids;
            if (boltGrids == null)
            {
                boltGrids = connection.BoltGrids = new List<BoltGrid>();
            }

            boltGrids.Add(bt);
        }

        private void AddCutData(BeamData beam, BeamShortening element)
        {
            CutData cutData = new CutData();
            Point3d dgOrigin;
            Vector3d dgX, dgY, dgZ;
            element.CS.GetCoordSystem(out dgOrigin, out dgX, out dgY, out dgZ);

            // The cut plane normal is the local X crossed with Y, i.e. the shortening's local Z
            // direction.
            Vector3d plane = dgX.CrossProduct(dgY);
            // Start-end shortenings flip the normal, so the two ends of a beam get normals of
            // opposite sense in their own coordinate systems.
            if (element.Position == Beam.eEnd.kStart)
            {
                plane.Negate();
            }

            // The origin is scaled by 0.001 through a WPF vector before becoming the plane point;
            // the normal stays a unit-style direction and is not scaled.
            var dVector = new System.Windows.Media.Media3D.Vector3D(dgOrigin.x, dgOrigin.y, dgOrigin.z);
            dVector = dVector * 0.001;

            cutData.PlanePoint = new Point()
            {
                X = dVector.X,
                Y = dVector.Y,
                Z = dVector.Z
            };

            cutData.NormalVector = new Vector()
            {
                VX = plane.x,
                VY = plane.y,
                VZ = plane.z
            };

            // The beam's cut list is created on first use, and each call appends one cut without
            // checking for an existing one at that end.
            List<SyneLin.OpenModel.Connection.CutData> cuts2 = beam.Cuts;
            if (cuts2 == null)
            {
                List<SyneLin.OpenModel.Connection.CutData> cuts3 = (beam.Cuts = new List<SyneLin.OpenModel.Connection.CutData>());
                cuts2 = cuts3;
            }

            cuts2.Add(cutData);

            // Only the X and Y vectors are disposed after the cross product has been taken from
            // them.
            dgX.Dispose();
            dgY.Dispose();
        }

        #endregion Bolts
    }
}
