/*
 * Builds one distributed point support from a parameter set: it finds the matching swept-solid
 * part of the storey, writes the parameter values, geometry, a quad outline mesh and polygon into
 * the support object, and then may add reinforcement along an outline. BuildPointSupport works in
 * three stages. First it derives points around pLoadCenter from the part's vectors and the
 * parameters. Then it stops unless a check on loadInfo passes. Finally it computes the support
 * outline, stops if none was stored, and builds bars for each outline segment before handing them
 * to ApplySupportReinforcements.
 */
namespace SyneLin.DRDesign.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.ServiceTypes;
    using CI.StructuralElements;
    using DRDesignDRModel2DClearSript;

    public sealed partial class CreatePointSupportDistributedCommand : DRDesignCommandBase
    {
        private static void BuildPointSupport(IScriptExecutionContext scriptContext, object drAppSql, DistributedPointSupport3D loadInfo, IPointSupportDistributedParam param, IPoint3D pLoadCenter, Vector3D loadDirection, IDRModel3D storey, MemberPartEdgeData edgeData, int cover)
        {
            // The matcher holds param so its MatchesPart method can serve as the predicate that
            // picks the first matching part. If nothing matches, or the match is not a
            // SweptSolid3DConstant, sweptSolid ends up null.
            ParamMatcher matcher = new ParamMatcher();
            matcher.Param = param;
            SweptSolid3DConstant sweptSolid = (Singletons.SingletonHolder1323.Invoke(Singletons.SingletonHolder08411.Invoke(storey)) != null ? Singletons.SingletonHolder1323.Invoke(Singletons.SingletonHolder08411.Invoke(storey)).FirstOrDefault<MemberPart>(matcher.MatchesPart) : null) as SweptSolid3DConstant;
            // p1 and p2 differ only in the sign of the value read from param. They are offset from
            // pLoadCenter in opposite senses along the same solid vector, so line3D runs through
            // the load centre.
            IPoint3D p1 = Singletons.PointOffsetHolder.InvokeStatic(pLoadCenter, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), -Singletons.SingletonHolder0268.Invoke(param)), 2d));
            IPoint3D p2 = Singletons.PointOffsetHolder.InvokeStatic(pLoadCenter, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), Singletons.SingletonHolder0268.Invoke(param)), 2d));
            Line3D line3D = Singletons.Sentinel64.InvokeStatic(p1, p2);
            Singletons.BriskOrchardHolder.Invoke(loadInfo, Singletons.ParamNameHolder.Invoke(param));
            // The size depends on FlagHolder. When it is set, half of another parameter is used,
            // so 400 becomes 200. Otherwise SelfHolder049's value is used unchanged.
            Singletons.SizeHolder.Invoke(loadInfo, Singletons.FlagHolder.Invoke(param) ? Singletons.SingletonHolder982.Invoke(param) / 2.0 : Singletons.SelfHolder049.Invoke(param));
            Singletons.SingletonHolder1136.Invoke(loadInfo, cover);
            DistributedPointSupport3D distributedPointSupport3D1 = loadInfo;
            // A solver anchored at pLoadCenter is created and attached to the support.
            Point3DSolver point3DSolver = Singletons.SlotNinetySeven.InvokeStatic();
            Singletons.SolverPointHolder.Invoke(point3DSolver, pLoadCenter);
            Singletons.InstanceHolder0202.Invoke(distributedPointSupport3D1, point3DSolver);
            Singletons.AmberNode.Invoke(loadInfo, line3D);
            Singletons.Holder088.Invoke(loadInfo, Singletons.ParamValueHolder.Invoke(param));
            Singletons.LoadValueHolder.Invoke(loadInfo, Singletons.SelfHolder093.Invoke(param));
            Singletons.InstanceHolder0462.Invoke(loadInfo, Singletons.InstanceHolder0083.Invoke(param));
            Singletons.SingletonHolder0027.Invoke(loadInfo, Singletons.SingletonHolder118.Invoke(param));
            Singletons.SingletonHolder11816.Invoke(loadInfo, Singletons.SingletonHolder173.Invoke(param));
            Singletons.ValueHolder102.Invoke(loadInfo, Singletons.Holder114.Invoke(param));
            Singletons.SingletonHolder0555.Invoke(loadInfo, Singletons.FlagHolder.Invoke(param));
            Singletons.SharedToken04.Invoke(loadInfo, loadDirection);
            // This flag is stored as true only when both parameter flags are set and edgeData and
            // pLoadCenter are both non-null.
            Singletons.SingletonHolder1379.Invoke(loadInfo, Singletons.KestrelStub.Invoke(param) && Singletons.FlagHolder.Invoke(param) && edgeData != null && pLoadCenter != null);
            Singletons.YarrowHolder.Invoke(loadInfo, Singletons.SingletonHolder080.Invoke(param));
            Singletons.SlotOneHundredTwentyFive.Invoke(loadInfo, Singletons.SingletonHolder615.Invoke(sweptSolid));
            Singletons.Holder0833.Invoke(loadInfo, Singletons.SelfHolder049.Invoke(param) * 2.0);
            Singletons.SingletonHolder1412.Invoke(loadInfo, Singletons.SingletonHolder0268.Invoke(param));
            Singletons.SlotHolder130.Invoke(loadInfo, Singletons.Sentinel47.Invoke(param));
            // vector3D1 is derived from loadDirection. The next two lines offset pLoadCenter along
            // a vector computed from it (for p) and along vector3D1 itself (for pZ), each scaled
            // by the same support value.
            Vector3D vector3D1 = Singletons.SingletonHolder785.InvokeStatic(ref loadDirection);
            IPoint3D p = Singletons.PointOffsetHolder.InvokeStatic(pLoadCenter, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.SingletonHolder06710.InvokeStatic(vector3D1), Singletons.SingletonHolder0198.Invoke(loadInfo)), 2d));
            IPoint3D pZ = Singletons.PointOffsetHolder.InvokeStatic(pLoadCenter, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(vector3D1, Singletons.SingletonHolder0198.Invoke(loadInfo)), 2d));
            Point3D c = Singletons.SingletonHolder0626.Invoke(sweptSolid);
            Vector3D vector3D2 = Singletons.SingletonHolder1368.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid));
            Vector3D vector3D3 = Singletons.SelfRefHolder120.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid));
            Vector3D vector3D4 = Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid));
            // The matrix is built from the solid's point c and three of its vectors. It is later
            // passed to every BuildReinforcements call.
            Matrix44 m = Singletons.Sentinel104.InvokeStatic(c, vector3D2, vector3D3, vector3D4);
            List<ISurfaceMesh> list1 = Singletons.SingletonHolder138.InvokeStatic();
            List<IPolygon3D> list2 = Singletons.SingletonHolder0213.InvokeStatic();
            // The four corners take p and pZ and offset each by minus and plus the extent along
            // the solid vector. The order p−, pZ−, pZ+, p+ walks the rectangle's edges, so the
            // polygon and the mesh follow its perimeter.
            IPoint3D p2_1 = Singletons.PointOffsetHolder.InvokeStatic(p, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), -Singletons.ExtentHolder.Invoke(loadInfo)), 2d));
            IPoint3D p2_2 = Singletons.PointOffsetHolder.InvokeStatic(pZ, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), -Singletons.ExtentHolder.Invoke(loadInfo)), 2d));
            IPoint3D p2_3 = Singletons.PointOffsetHolder.InvokeStatic(pZ, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), Singletons.ExtentHolder.Invoke(loadInfo)), 2d));
            IPoint3D p2_4 = Singletons.PointOffsetHolder.InvokeStatic(p, Singletons.SingletonHolder01410.InvokeStatic(Singletons.StaticHolder45.InvokeStatic(Singletons.ValueHolder69.Invoke(Singletons.SingletonHolder13512.Invoke(sweptSolid)), Singletons.ExtentHolder.Invoke(loadInfo)), 2d));
            IPolygon3D polygon3D = Singletons.PolygonFactory.InvokeStatic();
            Singletons.MapleStub.Invoke(polygon3D, ToMediaPoint3D(p2_1));
            Singletons.MapleStub.Invoke(polygon3D, ToMediaPoint3D(p2_2));
            Singletons.MapleStub.Invoke(polygon3D, ToMediaPoint3D(p2_3));
            Singletons.MapleStub.Invoke(polygon3D, ToMediaPoint3D(p2_4));
            Singletons.SingletonHolder183.Invoke(list1, CreateQuadSurfaceMesh(p2_1, p2_2, p2_3, p2_4));
            Singletons.BirchForge.Invoke(list2, polygon3D);
            Singletons.SingletonHolder523.Invoke(loadInfo, list1);
            Singletons.SingletonHolder1244.Invoke(loadInfo, list2);
            // The mesh list is stored on the support and also appended to a second collection
            // returned by StaticHolder110.
            Singletons.StaticHolder110.Invoke(loadInfo).AddRange(list1);
            // When this check fails, the support keeps its geometry and meshes but gets no outline
            // and no reinforcement.
            if (!Singletons.Sentinel039.Invoke(loadInfo))
                return;
            IDRDesignMemberData storeyMemberData = Member3DHelper.GetMemberData(scriptContext);
            // num4 is computed from the storey and its member data. It is passed both to
            // GetSupportOutline and twice to ApplySupportReinforcements.
            double num4 = Singletons.SingletonHolder0584.InvokeStatic(storey, storeyMemberData, Singletons.SingletonHolder0709.Invoke(storeyMemberData));
            // index2 merges the regions of every SweptSolid3DConstant part of the storey, not just
            // the matched one. Bars are built against this merged region.
            IRegion2D index2 = Singletons.SingletonHolder0532.InvokeStatic(Singletons.SingletonHolder1323.Invoke(Singletons.SingletonHolder08411.Invoke(storey)).OfType<SweptSolid3DConstant>().Select<SweptSolid3DConstant, IRegion2D>(RegionSelectors.Instance.SelectRegion), true, null, null);
            IList<Tuple<Point, Point>> location;
            double d;
            // GetSupportOutline returns the outline stored on the support. It also returns,
            // through out parameters, the segment list used for the bars and the value d used at
            // the end.
            Singletons.SingletonHolder814.Invoke(loadInfo, GetSupportOutline(storey, index2, loadInfo, edgeData, param, pLoadCenter, num4, out location, out d));
            // Without a stored outline nothing further is built.
            if (Singletons.CedarProbe.Invoke(loadInfo) == null)
                return;
            Model3DGroup model3DgGroup = Singletons.Holder017.Invoke(Singletons.FernOrchardHolder.Invoke(storey) as IDRModelFactory3D, scriptContext, drAppSql);
            Singletons.BriskOrchardHolder.Invoke(model3DgGroup, Singletons.ParamNameHolder.Invoke(param));
            Singletons.Holder0733.Invoke(model3DgGroup, Singletons.SingletonHolder0348.InvokeStatic(false));
            // Both bar ends use PerfectBond.
            Singletons.LongReinfEndAssigner d3 = new Singletons.LongReinfEndAssigner(LongReinfEndType.PerfectBond, LongReinfEndType.PerfectBond);
            DRMaterial defaultRebarMaterial = MaterialHelper.GetRebarMaterial(scriptContext, storey, Singletons.SingletonHolder07.Invoke(param));
            // num5 is pre-incremented in each call, so the first segment gets index 1, the second
            // 2, and so on.
            int num5 = 0;
            List<IReinforcement3D> reinforcement3DList = Singletons.SingletonHolder0177.InvokeStatic();
            List<IRegion2D> iregion2DList = Singletons.RegionListFactory.InvokeStatic();
            // collection is a new list holding only the merged region index2.
            Singletons.ValueHolder132.Invoke(iregion2DList, index2);
            List<IRegion2D> collection = iregion2DList;
            // Each segment yields a two-point polyline, its start then its end, and that polyline
            // drives one BuildReinforcements call.
            foreach (Tuple<Point, Point> segment in location)
            {
                List<Point> pointList3 = Singletons.SingletonHolder10011.InvokeStatic();
                Singletons.Nova.Invoke(pointList3, Singletons.FirstItemHolder.Invoke(segment));
                Singletons.Nova.Invoke(pointList3, Singletons.SingletonHolder13311.Invoke(segment));
                IList<IReinforcement3D> reinforcements = Reinforcement3DHelper.BuildReinforcements(scriptContext, storey, model3DgGroup, collection, defaultRebarMaterial as DRMaterialReinforcement, pointList3, 0.0, Singletons.Sentinel23.Invoke(param), Singletons.SingletonHolder0173.Invoke(param), 1.0, -1.0, ++num5, Singletons.ParamNameHolder.Invoke(param), Singletons.SingletonHolder07.Invoke(param), Singletons.InstanceHolder128.Invoke(param), false, m, d3, GetEmptyType, null, null);
                foreach (IReinforcement3D item in reinforcements)
                {
                    Reinforcement3D reinforcement3D = item as Reinforcement3D;
                    // Each built bar is cast to Reinforcement3D, and the value written is its kind
                    // plus 10000.
                    Singletons.SingletonHolder1136.Invoke(reinforcement3D, Singletons.GildedHarborHolder.GetKind(reinforcement3D) + 10000);
                }
                // Bars from every segment collect in one list, which is applied in a single call
                // once the loop ends.
                Singletons.RangeAdder.Invoke(reinforcement3DList, reinforcements);
            }
            // num4 appears twice and d comes from GetSupportOutline. Nothing is applied when
            // location is empty except this call with an empty list.
            ApplySupportReinforcements(storey, param, reinforcement3DList, num4, num4, d);
        }
    }
}
