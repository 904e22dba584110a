/*
 * Converts Advance Steel objects into SyneLin OpenModel data: beam shortenings become cuts, screw
 * bolt patterns become bolt grids, beam profiles become member data, and material names become
 * model materials. Coordinates and lengths are multiplied by 0.001 on the way, while axis vectors
 * are copied unscaled. Cross-section parameters and materials are kept in CssParameterCache and
 * MaterialCache, so a repeated request returns the stored object instead of adding another one to
 * the model. AddBolt always writes to the last entry of openModel.Connections, so a connection
 * must be added before its bolts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        /// <summary>
        /// Builds one CutData from the shortening's coordinate system and appends it to
        /// beamData.Cuts. The cut point is the system's origin scaled by 0.001, and the cut
        /// direction is the cross product of its J and K axes.
        /// </summary>
        [Obsolete("This method is obsoleted, its results must be verified and method was never used")]
        private void AddCut(SyneLin.OpenModel.Connection.BeamData beamData, Autodesk.AdvanceSteel.Modelling.BeamShortening beamShortening)
        {
            var cutData = new SyneLin.OpenModel.Connection.CutData();

            Autodesk.AdvanceSteel.Geometry.Point3d pnt = new Autodesk.AdvanceSteel.Geometry.Point3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d normJ = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d normK = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            // ReSharper disable once RedundantAssignment because value passed as pointer
            Autodesk.AdvanceSteel.Geometry.Vector3d rot = new Autodesk.AdvanceSteel.Geometry.Vector3d();

            // GetCoordSystem fills all four values through out parameters, replacing the objects
            // created above.
            beamShortening.CS.GetCoordSystem(out pnt, out normJ, out normK, out rot);

            // The cross product is perpendicular to both axes; for example, J = (1,0,0) and K =
            // (0,1,0) give (0,0,1).
            Autodesk.AdvanceSteel.Geometry.Vector3d n = normJ.CrossProduct(normK);

            if (beamShortening.End == Autodesk.AdvanceSteel.Modelling.Beam.eEnd.kEnd_2)
            {
                Autodesk.AdvanceSteel.Geometry.Vector3d normK1 = n.Negate();
            }

            System.Windows.Media.Media3D.Vector3D normal = new System.Windows.Media.Media3D.Vector3D();
            normal = new System.Windows.Media.Media3D.Vector3D(pnt.x, pnt.y, pnt.z);
            // Scales the origin, so a coordinate of 2500 becomes 2.5.
            normal = normal * 0.001;

            SyneLin.OpenModel.Connection.CutData cd = cutData;
            SyneLin.OpenModel.Geometry3D.Point3D cp3d = new SyneLin.OpenModel.Geometry3D.Point3D();
            cp3d.X = normal.X;
            cp3d.Y = normal.Y;
            cp3d.Z = normal.Z;
                
            cd.CutPoint = cp3d;

            SyneLin.OpenModel.Geometry3D.Vector3D cd2n;

            cd2n = new SyneLin.OpenModel.Geometry3D.Vector3D();
            cd2n.X = n.x;
            cd2n.Y = n.y;
            cd2n.Z = n.z;

            cd.CutDirection = cd2n;

            List<SyneLin.OpenModel.Connection.CutData> cuts = beamData.Cuts;

            // A new BeamData may carry no list yet; it is created and assigned back so the added
            // cut stays on the beam.
            if (cuts == null)
            {
                cuts = new List<SyneLin.OpenModel.Connection.CutData>();

                beamData.Cuts = cuts;
            }

            cuts.Add(cutData);

            // The axis vectors are released only after their x, y and z values have been copied
            // into cd2n.
            Marshal.ReleaseComObject(normJ);
            Marshal.ReleaseComObject(normK);
        }

        /// <summary>
        /// Adds the bolt pattern as a bolt grid to the last connection of the model.
        /// </summary>
        /// <param name="openModel">The structural model to add the bolt to.</param>
        /// <param name="bolt">The bolt pattern to add.</param>
        public void AddBolt(SyneLin.OpenModel.OpenModel openModel, ScrewBoltPattern bolt)
        {
            // Id takes the current BoltCounter and then increments it, so successive grids get
            // consecutive ids. Sizes are scaled by 0.001, and BoreHole adds the hole tolerance
            // before scaling: a diameter of 20 with a tolerance of 2 gives 0.022. The tensile
            // stress area is looked up with the unscaled diameter. DiagonalHeadDiameter reuses
            // HeadDiameter.
            var lorderelBolt = new SyneLin.OpenModel.Connection.BoltGrid()
            {
                Id = BoltCounter++,
                ConnectedPartIds = new List<string>() { },

                Diameter = bolt.ScrewDiameter * 0.001,
                HeadDiameter = bolt.HeadDiameter * 0.001,
                DiagonalHeadDiameter = bolt.HeadDiameter * 0.001,
                HeadHeight = bolt.BoltHeadThickness * 0.001,
                BoreHole = (bolt.ScrewDiameter + bolt.HoleTolerance) * 0.001,
                TensileStressArea = new BoltAreaProvider().GetTensileStressArea(bolt.Standard.ToString(), bolt.ScrewDiameter, true),
                NutThickness = bolt.BoltNutThickness * 0.001,
                AnchorLen = bolt.ScrewLength * 0.001,
                Material = bolt.Grade,
                Standard = bolt.Size,

                ShearType = SyneLin.OpenModel.Parameters.BoltShearType.ThreadIncludedInShearPlane
            };
            
            Autodesk.AdvanceSteel.Geometry.Point3d pntP1 = default(Autodesk.AdvanceSteel.Geometry.Point3d);
            Autodesk.AdvanceSteel.Geometry.Vector3d normJ = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d normK = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            Autodesk.AdvanceSteel.Geometry.Vector3d normI = new Autodesk.AdvanceSteel.Geometry.Vector3d();
            
            bolt.CS.GetCoordSystem(out pntP1, out normJ, out normK, out normI);

            var boltPnt = new SyneLin.OpenModel.Geometry3D.Point3D();
            boltPnt.X = pntP1.x * 0.001;
            boltPnt.Y = pntP1.y * 0.001;
            boltPnt.Z = pntP1.z * 0.001;
            lorderelBolt.Origin = boltPnt;

            var boltVec = new SyneLin.OpenModel.Geometry3D.Vector3D();
            boltVec.X = normJ.x;
            boltVec.Y = normJ.y;
            boltVec.Z = normJ.z;
            lorderelBolt.AxisX = boltVec;

            var boltVec2 = new SyneLin.OpenModel.Geometry3D.Vector3D();
            boltVec2.X = normK.x;
            boltVec2.Y = normK.y;
            boltVec2.Z = normK.z;
            lorderelBolt.AxisY = boltVec2;        

            var boltVec3 = new SyneLin.OpenModel.Geometry3D.Vector3D();
            boltVec3.X = normI.x;
            boltVec3.Y = normI.y;
            boltVec3.Z = normI.z;
            lorderelBolt.AxisZ = boltVec3;

            Point3d[] pntsIn = new Point3d[] { };

            // Get additional bolt points
            bolt.GetKnotPointsRT(out pntsIn);

            // Add bolt points
            foreach (Point3d pnt in pntsIn)
            {
                // The list is created only when a knot point is actually found, so a pattern that
                // returns no points leaves Positions untouched.
                if (lorderelBolt.Positions == null)
                {
                    lorderelBolt.Positions = new List<SyneLin.OpenModel.Geometry3D.Point3D>();
                }

                var point3D = new SyneLin.OpenModel.Geometry3D.Point3D();
                point3D.X = pnt.x * 0.001;
                point3D.Y = pnt.y * 0.001;
                point3D.Z = pnt.z * 0.001;
                lorderelBolt.Positions.Add(point3D);

            }

            // Get bolt part ids
            IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> objs;

            // HasAdjacentPart is passed through to decide which connected part ids are returned.
            bolt.GetPartIds(out objs, bolt.HasAdjacentPart);

            foreach (Autodesk.AdvanceSteel.CADLink.Database.ObjectId obj in objs.ToArray())
            {
                // Each part is opened to read its unique id. For a plate, the id is taken from the
                // plate itself and followed by its name, so a plate id differs in form from the
                // ids of other parts.
                Autodesk.AdvanceSteel.CADAccess.FilerObject objPlate = Autodesk.AdvanceSteel.CADAccess.ModelObject.Open(obj);
                var partName = objPlate.GetUniqueId().ToString();

                Plate pl = objPlate as Plate;

                if (pl != null)
                {
                    partName = pl.GetUniqueId().ToString() + pl.Name;
                }

                // The list was already set in the initializer; this check keeps Add from failing
                // if it has been cleared to null.
                if (lorderelBolt.ConnectedPartIds == null)
                {
                    lorderelBolt.ConnectedPartIds = new List<string>();
                }
                lorderelBolt.ConnectedPartIds.Add(partName);

            }

            // The target is the connection at Count - 1; with an empty Connections list that index
            // is -1.
            if (openModel.Connections[openModel.Connections.Count - 1].BoltGrids == null)
            {
                openModel.Connections[openModel.Connections.Count - 1].BoltGrids = new List<SyneLin.OpenModel.Connection.BoltGrid>();
            }

            openModel.Connections[openModel.Connections.Count - 1].BoltGrids.Add(lorderelBolt);
        }

        /// <summary>
        /// Returns a CSStParameter for the beam's profile, built only once per key. The key joins
        /// the profile path from the connection standard with the profile size. On a cache hit,
        /// nothing is added to the model. On a miss, the member data is built, added to
        /// openStructModel.Member and cached, so each key adds exactly one member.
        /// </summary>
        public CSStParameter ASToLORDEREL_CSS2(ref SyneLin.OpenModel.OpenModel openStructModel, Autodesk.AdvanceSteel.Modelling.Beam beam)
        {
            // get ASParameter from current beam
            string cssName = beam.ConnectionStandardRT;
            string cssSize = beam.ProfileNameRT;
            string cssKey = AstorDataHelper.PathWithoutBaseDir(AstorDataHelper.GetProfileStringByCSS(
                AstorDataHelper.GetCSS(cssName)));

            CSStParameter cssParameter;

            if (CssParameterCache.ContainsKey(cssKey + cssSize))
            {
                CssParameterCache.TryGetValue(cssKey + cssSize, out cssParameter);
                return cssParameter;
            }
       
            cssParameter = new CSStParameter() { Beam = beam };

            cssParameter.MemberData = ASToLORDEREL_CSS(openStructModel, beam);

            openStructModel.Member.Add(cssParameter.MemberData);

            CssParameterCache.Add(cssKey + cssSize, cssParameter);

            return cssParameter;
        }

        /// <summary>
        /// Reads every material from the AstorBase repository and returns the first one whose name
        /// matches exactly, or null when none matches.
        /// </summary>
        public ASDataObjects.AstorBase.Material GetASMaterial(string matName)
        {
            return ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>(ASRepository.eDatabase.AstorBase, -1)
              .Where(c => c.Name == matName).FirstOrDefault();
        }

        /// <summary>
        /// Resolves a material in a fixed order. A name unknown to the database is cached under the
        /// raw name and built by GetSteelMaterialByName. A known name is looked up in the cache,
        /// then among the model's steel materials, then among its concrete materials, and only then
        /// created by GetSteelMaterial.
        /// </summary>
        protected SyneLin.OpenModel.Material.Material GetMaterial2(SyneLin.OpenModel.OpenModel openStructModel, string beamMaterial)
        {
            SyneLin.OpenModel.Material.Material mat = null;
            // get AS material
            ASDataObjects.AstorBase.Material asMat = GetASMaterial(beamMaterial);

            if (asMat == null)
            {
                if (!MaterialCache.TryGetValue(beamMaterial, out mat))
                {
                    mat = GetSteelMaterialByName(openStructModel, beamMaterial);
                    MaterialCache.Add(beamMaterial, mat);
                }

                return mat;
            }

            if (!MaterialCache.TryGetValue(asMat.Name, out mat))
            {
                mat = openStructModel.MatSteel.Find(m => m.Name == asMat.Name);

                if (mat == null)
                {
                    mat = openStructModel.MatConcrete.Find(m => m.Name == asMat.Name);
                }

                if (mat == null)
                {
                    mat = GetSteelMaterial(openStructModel, asMat);
                    // A non-conformity is recorded only when the material had to be created. The
                    // result is then cached, so for a given cache this happens once per name.
                    AddNonConformityGuid(new Guid(@"ee524d92-cd36-4f9a-8b09-4f51f8abcbf2"), beamMaterial);
                }

                MaterialCache.Add(asMat.Name, mat);
            }

            return mat;
        }

        protected SyneLin.OpenModel.Material.Material GetConceteMaterial(SyneLin.OpenModel.OpenModel openStructModel, string concreteMaterial)
        {
            SyneLin.OpenModel.Material.Material mat;

            ASDataObjects.AstorBase.Material asMat = GetASMaterial(concreteMaterial);

            // A name unknown to the Advance Steel database is handled as in GetMaterial2. The
            // cache is shared with GetMaterial2, so a name already cached there returns that
            // entry.
            if (asMat == null)
            {
                return GetMaterial2(openStructModel, concreteMaterial);
            }

            // Unlike GetMaterial2, only the concrete list is searched. Because the cache is keyed
            // by name alone, an entry that GetMaterial2 stored under the same name is returned
            // here as well.
            if (!MaterialCache.TryGetValue(asMat.Name, out mat))
            {
                mat = openStructModel.MatConcrete.Find(m => m.Name == asMat.Name);

                if (mat == null)
                {
                    // A missing concrete material is created from the database record and cached,
                    // so later calls reuse it.
                    mat = GetConcreteMaterial(openStructModel, asMat);
                }

                MaterialCache.Add(asMat.Name, mat);
            }

            return mat;
        }
    }
}
