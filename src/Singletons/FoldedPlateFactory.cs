/*
 * Builds an IIdeaFoldedPlate from a folded plate fetched by id. Each fold becomes an IdeaPlate,
 * each fold relation becomes one bend shared by both of its folds, and each bend gets 3D segments
 * placed in a fold's own coordinate frame. Create makes two passes over the folds. The first pass
 * fills dictPlates, so the second pass can find any fold's plate by its string key when it links
 * bends to plates. dictBends lets a relation met again from another fold reuse its bend.
 * TrimRegionAtBend runs inside the second pass to cut a band around the bend out of a fold's plate
 * region and to pick the trimmed region's corner nearest the bend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using ClipperLib;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using ClipperController = CI.Geometry2D.ClipperController;
using IRegion2D = CI.Geometry2D.IRegion2D;
using LineSegment2D = CI.Geometry2D.LineSegment2D;
using Matrix44 = CI.Geometry3D.Matrix44;
using PolyLine2D = CI.Geometry2D.PolyLine2D;
using Region = SyneLin.GeometricItems.Region;
using Vector = System.Windows.Vector;

namespace Singletons
{
	/// <summary>
	/// Provider for folded plates. It hands each fold to plateFactory to fill that fold's
	/// IdeaPlate, and it builds bend geometry itself.
	/// </summary>
	internal class FoldedPlateFactory : BimObjectProvider<IIdeaFoldedPlate>
	{
		/// <summary>
		/// Shared plate factory. Create calls TryExtractPlate on it once per fold, in the first
		/// pass.
		/// </summary>
		private readonly PlateBimFactory plateFactory;

		public FoldedPlateFactory(ModelClient modelClient, PlateBimFactory plateFactory)
            : base (modelClient)
		{
			this.plateFactory = plateFactory;
		}

		/// <summary>
		/// Returns null when the looked-up object is not a FoldedPlate, or when any bend lacks a
		/// SelfInstanceHolder04 value at the end. Otherwise it returns the filled FoldedPlateData.
		/// </summary>
		public override IIdeaFoldedPlate Create(string id)
		{
			FoldedPlate foldedPlate = StateHolder099.Invoke(SingletonHolder129.Call(this), id) as FoldedPlate;
			if (foldedPlate != null)
			{
                FoldedPlateData fp = new FoldedPlateData(id);
                // The folds and relations are copied into lists because each is walked more than
                // once: the folds twice, and the relations once per fold.
                var plateFolds = SingletonHolder067.Invoke(foldedPlate).ToList();
                List<PlateFoldRelation> plateFolRelations = MosaicHolder.Invoke(foldedPlate).ToList();

                // dictBends is keyed by a relation's SingletonHolder1103 value. dictPlates is
                // keyed by the fold key string built below. Both live only for this call.
                var dictBends = InstanceHolder0422.Call();
                var dictPlates = InstanceHolder1063.Call();

                // First pass. Every fold gets its IdeaPlate registered in dictPlates before any
                // bend is built, so a relation can link plates that come later in the list.
                foreach (PlateFold plateFold in plateFolds)
                {
                    long flangeH = Sentinel097.Invoke(plateFold);
                    // The plate id comes from SingletonHolder0302 over the fold's Sentinel097
                    // value, combined with SingletonHolder1103. The same recipe is repeated at
                    // every lookup, so changing it in one place alone makes those lookups miss.
                    var plate = new IdeaPlate(SingletonHolder0062.Call(SingletonHolder0302.Call(ref flangeH), SingletonHolder1103.Invoke(plateFold)));
                    this.plateFactory.TryExtractPlate((Plate)plateFold, plate);
                    // If the list from InstanceHolder012 is not a List<IIdeaPlate>, the plate is
                    // left out of fp but is still stored in dictPlates below.
                    if (InstanceHolder012.Invoke(fp) is List<IIdeaPlate> plates) SingletonHolder038.Call(plates, plate);
                    // flangeH is read again because the previous key build passed it by ref.
                    flangeH = Sentinel097.Invoke(plateFold);
                    InstanceHolder1172.Invoke(dictPlates, SingletonHolder0062.Call(SingletonHolder0302.Call(ref flangeH), SingletonHolder1103.Invoke(plateFold)), plate);
                }

                // Second pass. It computes this fold's frame and then visits every relation,
                // adding geometry only to bends that touch this fold.
                foreach (var plateFold in plateFolds)
                {
                    long flangeH = Sentinel097.Invoke(plateFold);
                    string plateId = SingletonHolder0062.Call(SingletonHolder0302.Call(ref flangeH), SingletonHolder1103.Invoke(plateFold));
                    IIdeaPlate refPlate = null;
                    // If the key is missing, refPlate stays null. The region is then not trimmed,
                    // and start2D and end2D stay at the 2D origin.
                    if (SingletonHolder0412.Invoke(dictPlates, plateId))
                    {
                        flangeH = Sentinel097.Invoke(plateFold);
                        refPlate = StateHolder040.Invoke(dictPlates, SingletonHolder0062.Call(SingletonHolder0302.Call(ref flangeH), SingletonHolder1103.Invoke(plateFold)));
                    }

                    Point3d startP = default(Point3d);
                    Vector3d v1 = default(Vector3d), v3 = default(Vector3d), v4 = default(Vector3d);
                    // A start point and three direction vectors are filled by ref from
                    // InstanceHolder145. They are then copied component by component into WPF
                    // Point3D and Vector3D values.
                    SingletonHolder043.Invoke(InstanceHolder145.Invoke(plateFold), ref startP, ref v1, ref v3, ref v4);
                    Point3D pCoord3dStart = default(Point3D);
                    StateHolder014.Call(ref pCoord3dStart, SelfInstanceHolder90.Invoke(startP), InstanceHolder0802.Invoke(startP), SingletonHolder035.Invoke(startP));
                    Vector3D v1_3D = default(Vector3D);
                    Vector3D v3_3D = default(Vector3D);
                    Vector3D v4_3D = default(Vector3D);
                    InstanceHolder1142.Call(ref v1_3D, InstanceHolder086.Invoke(v1), SingletonHolder0592.Invoke(v1), SelfInstanceHolder50.Invoke(v1));
                    InstanceHolder1142.Call(ref v3_3D, InstanceHolder086.Invoke(v3), SingletonHolder0592.Invoke(v3), SelfInstanceHolder50.Invoke(v3));
                    InstanceHolder1142.Call(ref v4_3D, InstanceHolder086.Invoke(v4), SingletonHolder0592.Invoke(v4), SelfInstanceHolder50.Invoke(v4));

                    double halfThick = Sentinel042.Invoke(plateFold);
                    // The frame origin is moved along v4 by sign times (halfThick - 0.5) times
                    // ConstantGroup037. For example, halfThick 5, ConstantGroup037 1 and a true
                    // flag give +4.5 along v4; a false flag gives -4.5.
                    Point3D foldLineCoord = PointOffsetHolder.Call(pCoord3dStart, SharedHolder17.Call((ConstantGroup116.Invoke(plateFold) ? 1 : -1) * (halfThick - 0.5) * ConstantGroup037.Invoke(plateFold), v4_3D));
                    // The matrix is built from the shifted origin (each coordinate passed through
                    // InstanceHolder082) and from v1, v3 and v4 as axes. Every bend point below is
                    // mapped through it.
                    Matrix44 matrix = SingletonHolder1162.Call(ConstantGroup117.Call(InstanceHolder082.Call(SingletonHolder008.Call(ref foldLineCoord)), InstanceHolder082.Call(InstanceHolder0602.Call(ref foldLineCoord)), InstanceHolder082.Call(ConstantGroup027.Call(ref foldLineCoord))), InstanceHolder022.Call(v1_3D), InstanceHolder022.Call(v3_3D), InstanceHolder022.Call(v4_3D));

                    // This inner loop runs once per fold, so each relation is visited once for
                    // every fold.
                    foreach (var p in plateFolRelations)
                    {
                        PrideZa.BimApiLink.BimApi.IdeaBend bend;
                        // An existing bend is reused, which keeps one bend per relation no matter
                        // how many folds reach it.
                        if (SingletonHolder48.Invoke(dictBends, SingletonHolder1103.Invoke(p))) bend = InstanceHolder0453.Invoke(dictBends, SingletonHolder1103.Invoke(p));
                        else
                        {
                            // A new bend is set up from InstanceHolder016 of the relation. It is
                            // linked to the plates of the relation's two sides and registered in
                            // fp and dictBends exactly once.
                            PrideZa.BimApiLink.BimApi.IdeaBend ideaBend = BendHolder.Call(SingletonHolder1103.Invoke(p));
                            SingletonHolder1183.Invoke(ideaBend, InstanceHolder082.Call(InstanceHolder016.Invoke(p)));
                            bend = ideaBend;
                            long id1 = Sentinel097.Invoke(InstanceHolder0623.Invoke(p));
                            string key = SingletonHolder0062.Call(SingletonHolder0302.Call(ref id1), SingletonHolder1103.Invoke(InstanceHolder0623.Invoke(p)));
                            long id2_ = Sentinel097.Invoke(InletHolder.Invoke(p));
                            string entity = SingletonHolder0062.Call(SingletonHolder0302.Call(ref id2_), SingletonHolder1103.Invoke(InletHolder.Invoke(p)));
                            // Each side is linked only if its key was registered in the first
                            // pass. A side with no registered plate leaves that link unset.
                            if (SingletonHolder0412.Invoke(dictPlates, key))
                            {
                                SharedHolder101.Invoke(bend, StateHolder040.Invoke(dictPlates, key));
                            }
                            if (SingletonHolder0412.Invoke(dictPlates, entity))
                            {
                                SelfInstanceHolder80.Invoke(bend, StateHolder040.Invoke(dictPlates, entity));
                            }
                            // The bend goes into fp only if the list from InstanceHolder0054 is a
                            // List<IIdeaBend>. It still enters dictBends either way.
                            if (InstanceHolder0054.Invoke(fp) is List<IIdeaBend> bends) SingletonHolder21.Call(bends, bend);
                            SingletonHolder1363.Invoke(dictBends, SingletonHolder1103.Invoke(p), bend);
                        }
                        // Geometry is added only when SelfInstanceHolder18 holds between this
                        // fold's value and either side of the relation.
                        if (SelfInstanceHolder18.Call(SingletonHolder1103.Invoke(InstanceHolder0623.Invoke(p)), SingletonHolder1103.Invoke(plateFold)) || SelfInstanceHolder18.Call(SingletonHolder1103.Invoke(InletHolder.Invoke(p)), SingletonHolder1103.Invoke(plateFold)))
                        {
                            double radius = 0;
                            double thickness = 0;
                            // Both branches pass (π - |angle|) / 2 to SingletonHolder1022, so the
                            // sign of Sentinel134 does not change the result. For example, angles
                            // +π/2 and -π/2 both give π/4.
                            if (Sentinel134.Invoke(p) >= 0)
                            {
                                radius = InstanceHolder016.Invoke(p) / SingletonHolder1022.Call((Math.PI - Sentinel134.Invoke(p)) / 2);
                                thickness = ConstantGroup037.Invoke(plateFold) / SingletonHolder1022.Call((Math.PI - Sentinel134.Invoke(p)) / 2);
                            }
                            else
                            {
                                radius = InstanceHolder016.Invoke(p) / SingletonHolder1022.Call((Math.PI + Sentinel134.Invoke(p)) / 2);
                                thickness = ConstantGroup037.Invoke(plateFold) / SingletonHolder1022.Call((Math.PI + Sentinel134.Invoke(p)) / 2);
                            }
                            // Radius and thickness share the same divisor. The result is therefore
                            // (InstanceHolder016 - ConstantGroup037) divided by
                            // SingletonHolder1022 of that angle term.
                            radius = radius - thickness;
                            // The relation's mid, start and end points are mapped through this
                            // fold's matrix. Each coordinate first passes through
                            // InstanceHolder082.
                            Point3D pMid = ConstantGroup090.Invoke(matrix, new Point3D(InstanceHolder082.Call(SelfInstanceHolder90.Invoke(StateHolder107.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(InstanceHolder0802.Invoke(StateHolder107.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(SingletonHolder035.Invoke(StateHolder107.Invoke(QuiverHolder.Invoke(p))))));
                            Point3D pStart = ConstantGroup090.Invoke(matrix, new Point3D(InstanceHolder082.Call(SelfInstanceHolder90.Invoke(Sentinel008.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(InstanceHolder0802.Invoke(Sentinel008.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(SingletonHolder035.Invoke(Sentinel008.Invoke(QuiverHolder.Invoke(p))))));
                            Point3D pEnd = ConstantGroup090.Invoke(matrix, new Point3D(InstanceHolder082.Call(SelfInstanceHolder90.Invoke(InstanceHolder108.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(InstanceHolder0802.Invoke(InstanceHolder108.Invoke(QuiverHolder.Invoke(p)))), InstanceHolder082.Call(SingletonHolder035.Invoke(InstanceHolder108.Invoke(QuiverHolder.Invoke(p))))));

                            int index = 0;
                            System.Windows.Point start2D = new System.Windows.Point();
                            System.Windows.Point end2D = new System.Windows.Point();
                            // v1_2d keeps only two components of the mapped end point. It is the
                            // reference for deciding which trimmed corner lies nearer the fold's
                            // end.
                            System.Windows.Point v1_2d = new System.Windows.Point(SingletonHolder008.Call(ref pEnd), InstanceHolder0602.Call(ref pEnd));

                            // Trimming changes the plate's stored region only when refPlate is an
                            // IdeaPlate. start2D and end2D are filled whenever refPlate is
                            // non-null.
                            if (refPlate != null)
                            {
                                Region region = SharedHolder14.Call(ZealHolder.Invoke(refPlate));
                                region = TrimRegionAtBend(region, radius, pMid, pStart, pEnd, ref index, ref start2D, ref end2D);
                                if (refPlate is IdeaPlate bendPlate)
                                    StateHolder062.Invoke(bendPlate, SharedHolder25.Call(region));
                            }

                            // Both corners found by TrimRegionAtBend are measured from v1_2d. The
                            // nearer one decides how startg and endg are ordered.
                            Vector vectorFromStartOfMidEdgeToStartOfPlateFold = ConstantGroup016.Call(start2D, v1_2d);
                            double distanceToStartOfMidEdge = InstanceHolder0933.Call(ref vectorFromStartOfMidEdgeToStartOfPlateFold);

                            Vector vectorFromStartOfMidEdgeToEndOfPlateFold = ConstantGroup016.Call(end2D, v1_2d);
                            double distanceToEndOfMidEdge = InstanceHolder0933.Call(ref vectorFromStartOfMidEdgeToEndOfPlateFold);

                            Vector3D vectorPlateFold = StateHolder080.Call(pStart, pEnd);
                            Point3D startg;
                            Point3D endg;
                            // When start2D is nearer, the corners keep their order unless the sign
                            // test below swaps them. When end2D is nearer or equally near, they
                            // are always swapped.
                            if (distanceToStartOfMidEdge < distanceToEndOfMidEdge)
                            {
                                startg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(start2D));
                                endg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(end2D));
                                // The order is swapped when the pStart→pEnd vector and
                                // FoldVectorHolder share sign on X. If both are negative on X, it
                                // is swapped when they are also both non-negative on Y. If both
                                // are negative on Y, it is swapped when both are non-negative on
                                // the next component, or when both are negative on it.
                                if ((InstanceHolder0294.Call(ref vectorPlateFold) >= 0 && InstanceHolder086.Invoke(FoldVectorHolder.Invoke(plateFold)) >= 0)
                                    || (InstanceHolder0294.Call(ref vectorPlateFold) < 0 && InstanceHolder086.Invoke(FoldVectorHolder.Invoke(plateFold)) < 0 && SingletonHolder57.Call(ref vectorPlateFold) >= 0 && SingletonHolder0592.Invoke(FoldVectorHolder.Invoke(plateFold)) >= 0)
                                    || (SingletonHolder57.Call(ref vectorPlateFold) < 0 && SingletonHolder0592.Invoke(FoldVectorHolder.Invoke(plateFold)) < 0 && InstanceHolder0233.Call(ref vectorPlateFold) >= 0 && SelfInstanceHolder50.Invoke(FoldVectorHolder.Invoke(plateFold)) >= 0)
                                    || (InstanceHolder0233.Call(ref vectorPlateFold) < 0 && SelfInstanceHolder50.Invoke(FoldVectorHolder.Invoke(plateFold)) < 0))
                                {
                                    startg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(end2D));
                                    endg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(start2D));
                                }
                            }
                            else
                            {
                                // Equal distances also land here, so a tie puts end2D first.
                                startg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(end2D));
                                endg = InstanceHolder1252.Invoke(matrix, SingletonHolder1013.Call(start2D));
                            }
                            long id1 = Sentinel097.Invoke(InstanceHolder0623.Invoke(p));
                            string key = SingletonHolder0062.Call(SingletonHolder0302.Call(ref id1), SingletonHolder1103.Invoke(InstanceHolder0623.Invoke(p)));
                            long foldH = Sentinel097.Invoke(plateFold);
                            string foldKey = SingletonHolder0062.Call(SingletonHolder0302.Call(ref foldH), SingletonHolder1103.Invoke(plateFold));
                            // Whether the relation's first side is this fold decides which slot of
                            // the bend receives the segment. Only this branch also sets
                            // Sentinel119 from the fold vector.
                            if (SingletonHolder54.Call(key, foldKey))
                            {
                                Sentinel119.Invoke(bend, InstanceHolder0334.Call(InstanceHolder086.Invoke(FoldVectorHolder.Invoke(plateFold)), SingletonHolder0592.Invoke(FoldVectorHolder.Invoke(plateFold)), SelfInstanceHolder50.Invoke(FoldVectorHolder.Invoke(plateFold))));
                                // The segment id is the relation's SingletonHolder1103 value
                                // combined with string resource 530. The other branch uses 539,
                                // which keeps the two segments of one bend apart.
                                Segment3DBuilder segment = new Segment3DBuilder(SingletonHolder0062.Call(SingletonHolder1103.Invoke(p), StringResources.Get(530)));
                                // Each end point is split into components, passed through
                                // LengthUnitHolder, rebuilt with SingletonHolder1172 and converted
                                // by InstanceHolder0333 on the provider object before being
                                // stored.
                                Sentinel041.Invoke(segment, InstanceHolder0333.Invoke(SingletonHolder129.Call(this), SingletonHolder1172.Call(LengthUnitHolder.Call(SingletonHolder008.Call(ref startg)), LengthUnitHolder.Call(InstanceHolder0602.Call(ref startg)), LengthUnitHolder.Call(ConstantGroup027.Call(ref startg)))));
                                SharedHolder65.Invoke(segment, InstanceHolder0333.Invoke(SingletonHolder129.Call(this), SingletonHolder1172.Call(LengthUnitHolder.Call(SingletonHolder008.Call(ref endg)), LengthUnitHolder.Call(InstanceHolder0602.Call(ref endg)), LengthUnitHolder.Call(ConstantGroup027.Call(ref endg)))));
                                SingletonHolder021.Invoke(bend, segment);
                            }
                            else
                            {
                                // Here the fold is on the relation's other side, so the segment
                                // goes to CrestHolder instead.
                                Segment3DBuilder segment = new Segment3DBuilder(SingletonHolder0062.Call(SingletonHolder1103.Invoke(p), StringResources.Get(539)));
                                Sentinel041.Invoke(segment, InstanceHolder0333.Invoke(SingletonHolder129.Call(this), SingletonHolder1172.Call(LengthUnitHolder.Call(SingletonHolder008.Call(ref startg)), LengthUnitHolder.Call(InstanceHolder0602.Call(ref startg)), LengthUnitHolder.Call(ConstantGroup027.Call(ref startg)))));
                                SharedHolder65.Invoke(segment, InstanceHolder0333.Invoke(SingletonHolder129.Call(this), SingletonHolder1172.Call(LengthUnitHolder.Call(SingletonHolder008.Call(ref endg)), LengthUnitHolder.Call(InstanceHolder0602.Call(ref endg)), LengthUnitHolder.Call(ConstantGroup027.Call(ref endg)))));
                                CrestHolder.Invoke(bend, segment);
                            }
                        }
                    }
                }

                // Validation runs after all folds. One bend still lacking its SelfInstanceHolder04
                // value discards the whole folded plate.
                foreach (IIdeaBend ideaBend in InstanceHolder0054.Invoke(fp))
                {
                    if (SelfInstanceHolder04.Invoke(ideaBend) is null)
                    {
                        return null;
                    }
                }
                return fp;
			}
			return null;
		}

        /// <summary>
        /// Cuts a band of width 2·radius around the bend edge out of reg. It keeps the piece with
        /// the most segments, and through the ref parameters it reports the pair of consecutive
        /// corners nearest baseP, plus cornerIndex as the 1-based index of that pair's later
        /// corner.
        /// </summary>
        private Region TrimRegionAtBend(Region reg, double radius, Point3D baseP, Point3D pts, Point3D pte, ref int cornerIndex, ref System.Windows.Point startPoint, ref System.Windows.Point endPoint)
        {
            // radius is passed through InstanceHolder082 before use, the same treatment the
            // calling code gives to its coordinates.
            radius = InstanceHolder082.Call(radius);
            System.Windows.Point ptE = new System.Windows.Point();
            System.Windows.Point ptC = new System.Windows.Point();
            System.Windows.Point ptS = new System.Windows.Point();
            System.Windows.Point ptR = new System.Windows.Point();

            // The edge direction is built from pts and pte. Both end points are then moved by
            // 2·radius along it, with PointOffsetHolder at the start and SharedHolder94 at the
            // end.
            Vector3D edg_m = StateHolder080.Call(pts, pte);
            SingletonHolder0542.Call(ref edg_m);
            pts = PointOffsetHolder.Call(pts, InstanceHolder0734.Call(InstanceHolder0734.Call(edg_m, 2d), radius));
            pte = SharedHolder94.Call(pte, InstanceHolder0734.Call(InstanceHolder0734.Call(edg_m, 2d), radius));

            double edgeX = InstanceHolder0294.Call(ref edg_m);
            double edgeY = SingletonHolder57.Call(ref edg_m);
            // The X and Y components are swapped and one is negated here, which gives a vector lying
            // across the edge in the plane. The band is offset by the radius on each side of the edge.
            InstanceHolder1243.Call(ref edg_m, -edgeY);
            SharedHolder34.Call(ref edg_m, edgeX);

            // Four corners are taken by offsetting the moved end points by the radius along the
            // cross vector, one on each side.
            Point3D pointBaseVertex = PointOffsetHolder.Call(pts, InstanceHolder0734.Call(edg_m, radius));
            Point3D pointBaseVertexE = SharedHolder94.Call(pts, InstanceHolder0734.Call(edg_m, radius));
            Point3D pointBaseVertexS = SharedHolder94.Call(pte, InstanceHolder0734.Call(edg_m, radius));
            Point3D pointBaseVertexR = PointOffsetHolder.Call(pte, InstanceHolder0734.Call(edg_m, radius));

            // Only two components of each corner are kept. This projects the band into the
            // region's 2D plane.
            SingletonHolder108.Call(ref ptE, SingletonHolder008.Call(ref pointBaseVertex), InstanceHolder0602.Call(ref pointBaseVertex));
            SingletonHolder108.Call(ref ptC, SingletonHolder008.Call(ref pointBaseVertexE), InstanceHolder0602.Call(ref pointBaseVertexE));
            SingletonHolder108.Call(ref ptS, SingletonHolder008.Call(ref pointBaseVertexS), InstanceHolder0602.Call(ref pointBaseVertexS));
            SingletonHolder108.Call(ref ptR, SingletonHolder008.Call(ref pointBaseVertexR), InstanceHolder0602.Call(ref pointBaseVertexR));

            // The band is drawn as a closed polyline: it starts at ptE, runs through ptC, ptS and
            // ptR, and its last segment returns to ptE.
            PolyLine2D polyCircle = Sentinel136.Call(4);
            InstanceHolder059.Invoke(polyCircle, SingletonHolder79.Call(ref ptE));
            InstanceHolder017.Invoke(polyCircle, ConstantGroup135.Call(ref ptE));
            PolyLine2D poly = polyCircle;

            LineSegment2D lineC = OrchardHolder.Call();
            SelfInstanceHolder17.Invoke(lineC, SingletonHolder79.Call(ref ptC));
            SingletonHolder001.Invoke(lineC, ConstantGroup135.Call(ref ptC));
            LineSegment2D lineCS = lineC;
            InstanceHolder0862.Invoke(InstanceHolder141.Invoke(poly), lineCS);

            LineSegment2D lineS = OrchardHolder.Call();
            SelfInstanceHolder17.Invoke(lineS, SingletonHolder79.Call(ref ptS));
            SingletonHolder001.Invoke(lineS, ConstantGroup135.Call(ref ptS));
            LineSegment2D lineSR = lineS;
            InstanceHolder0862.Invoke(InstanceHolder141.Invoke(poly), lineSR);

            LineSegment2D lineR = OrchardHolder.Call();
            SelfInstanceHolder17.Invoke(lineR, SingletonHolder79.Call(ref ptR));
            SingletonHolder001.Invoke(lineR, ConstantGroup135.Call(ref ptR));
            LineSegment2D lineRE = lineR;
            InstanceHolder0862.Invoke(InstanceHolder141.Invoke(poly), lineRE);

            LineSegment2D lineE = OrchardHolder.Call();
            SelfInstanceHolder17.Invoke(lineE, SingletonHolder79.Call(ref ptE));
            SingletonHolder001.Invoke(lineE, ConstantGroup135.Call(ref ptE));
            LineSegment2D lineES = lineE;
            InstanceHolder0862.Invoke(InstanceHolder141.Invoke(poly), lineES);

            // The plate region is the subject and the band is the clip. The pieces come back from
            // Sentinel121.
            ClipperController leafResult = SharedHolder46.Call(5d, 1e+08, false);
            IRegion2D reg2D = ConstantGroup092.Call(reg);
            Sentinel014.Invoke(leafResult, reg2D, PolyType.ptSubject);
            InstanceHolder048.Invoke(leafResult, poly, PolyType.ptClip);
            IEnumerable<IRegion2D> cts = Sentinel121.Invoke(leafResult);
            // Enumerable.First throws if clipping returns no piece at all.
            var biggestRegion = System.Linq.Enumerable.First(cts);
            System.Windows.Point start = new System.Windows.Point();

            // The piece with the most outline segments wins. Ties keep the earliest piece because
            // the test is strictly greater.
            foreach (var cl in cts)
            {
                if (CountHolder.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(cl))) > CountHolder.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion))))
                    biggestRegion = cl;
            }

            SingletonHolder108.Call(ref start, SingletonHolder008.Call(ref baseP), InstanceHolder0602.Call(ref baseP));

            // StateHolder065 is applied to the winning outline together with the original outline
            // before any corners are read.
            StateHolder065.Call(SelfInstanceHolder51.Invoke(biggestRegion), SelfInstanceHolder51.Invoke(reg2D));

            // The first candidate pairs the outline's start point with the end of segment 0, which
            // gives cornerIndex 1.
            startPoint = InstanceHolder1004.Call(SingletonHolder1023.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)));
            endPoint = InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), 0)));
            cornerIndex = 1;
            Vector vAxis1 = ConstantGroup016.Call(start, InstanceHolder1004.Call(SingletonHolder1023.Invoke(SelfInstanceHolder51.Invoke(biggestRegion))));
            Vector vAxis2 = ConstantGroup016.Call(start, InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), 0))));
            // A candidate's score is StateHolder116 of the vector from baseP to each of its two
            // corners, added together. Lower is better.
            double fHeight = StateHolder116.Call(ref vAxis1) + StateHolder116.Call(ref vAxis2);

            int ocounter = 1;
            // Each later step pairs the end of segment ocounter-1 with the end of segment
            // ocounter. With 4 segments the loop checks the pairs (0,1), (1,2) and (2,3).
            while (ocounter < CountHolder.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion))))
            {
                vAxis1 = ConstantGroup016.Call(start, InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), ocounter - 1))));
                vAxis2 = ConstantGroup016.Call(start, InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), ocounter))));
                double height = StateHolder116.Call(ref vAxis1) + StateHolder116.Call(ref vAxis2);
                // Only a strictly lower score replaces the current candidate, so the first of two
                // tied pairs is kept.
                if (fHeight > height)
                {
                    startPoint = InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), ocounter - 1)));
                    endPoint = InstanceHolder1004.Call(InstanceHolder0384.Invoke(InstanceHolder0603.Invoke(InstanceHolder044.Invoke(SelfInstanceHolder51.Invoke(biggestRegion)), ocounter)));
                    cornerIndex = ocounter + 1;
                    fHeight = height;
                }

                ocounter++;
            }
            // The winning piece is converted by Sentinel038 with a null point argument and
            // returned as the plate's new region.
            return Sentinel038.Call(biggestRegion, default(System.Nullable<System.Windows.Point>));
        }
    }
}
