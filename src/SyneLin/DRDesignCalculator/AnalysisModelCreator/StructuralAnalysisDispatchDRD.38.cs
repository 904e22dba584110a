/*
 * Builds one CBush that links a structure node to a support node and registers it with its
 * constraints in the shared analysis model. Batch offsets along the wall and the concreting
 * direction give a measured position along a member. That position is fed, together with an angle
 * for y-directions, to the matching concrete material to get an averaged factor. `ResolveBarIndex`
 * turns that factor into the bush's connectivity DOF before the bush is stored. The code reads and
 * writes fields of the partial class: `nodePairs`, `materialReplacements`, `analysisModel`,
 * `cBushPropertySetter`, `constraintCounter` and `supportConstraintPairs`.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// `typSteny` equal to 1 selects the start side (first segment, first polygon edge); any
        /// other value selects the end side.
        /// </summary>
        void CreateReinforcementBush(int typSteny, Node nodeToStructure, Node node, LaneBuilder laneBuilder, DirectionOfConcreting direction,
            List<Tuple<ReinforcementShapeData3D, double>> batches, IDictionary<ISegment2D, IList<int>> segmentsIndOfLayers,
            Dictionary<ISegment2D, MemberPart2D> segments2D, IReinforcement2D reinforcement2D, IPolygon2D polygon, IDRCalcCase IDRcalcCase,
            IList<int> batchesLayerGraphicalObjectIndices)
        {
            TupleMaterialFilter layerFilter = new TupleMaterialFilter();
            layerFilter.Index = typSteny;
            List<double> reinfBarsHorizonalDiameter = new List<double>();
            // Only x-directions collect offsets: each batch gives the Y of the start point of its
            // first segment or the end point of its last segment.
            if (direction == DirectionOfConcreting.DOCmCx ||
                direction == DirectionOfConcreting.DOCpCx)
            {
                if (batches.Count > 0)
                {
                    foreach (Tuple<ReinforcementShapeData3D, double> reinfBatch in batches)
                    {
                        IPoint3D reinfBatchPoint3d = null;
                        GeomOperation.GetPointOnSegment(reinfBatch.Item1.Segments[typSteny == 1 ? 0 : reinfBatch.Item1.Segments.Count - 1],
                            typSteny == 1 ? 0d : 1d, ref reinfBatchPoint3d);
                        reinfBarsHorizonalDiameter.Add(reinfBatchPoint3d.Y);
                    }
                }   
            }
            // A single zero offset makes the averaging loop run once and keeps the division below
            // from dividing by zero.
            if (reinfBarsHorizonalDiameter.Count() == 0)
            {
                reinfBarsHorizonalDiameter.Add(0);
            }
            ISegment2D xSegment2D = null;
            if (typSteny == 1)
            {
                if (segmentsIndOfLayers.Any(layerFilter.IsCurrentIndexMatch))
                {
                    var sss = segmentsIndOfLayers.First(layerFilter.IsCurrentIndexMatch);
                    xSegment2D = sss.Key;
                }
            }
            else
            {
                if (segmentsIndOfLayers.Any(layerFilter.IsSegmentInLayer))
                {
                    var sss = segmentsIndOfLayers.First(layerFilter.IsSegmentInLayerBelow);
                    xSegment2D = sss.Key;
                }
            }
            // When no segment is found, the first entry of `segments2D` is used instead further
            // down, so `segments2D` must not be empty.
            layerFilter.Member = null;
            if (xSegment2D != null)
            {
                if (segments2D.ContainsKey(xSegment2D))
                {
                    layerFilter.Member = segments2D[xSegment2D];
                }
            }
            // The node is projected onto the X-Z plane before measuring along the member.
            Point polPoint = new Point(node.X, node.Z);
            double res = 0d;
            // `supportValue` is the measured distance along the member and `sotirelengthTemp` is
            // the member length returned with it.
            double supportValue = laneBuilder.MeasureSpacing(polPoint, layerFilter.Member ?? segments2D.First().Value, out double sotirelengthTemp);

            double loadPulsationAngle=0;
            if (direction == DirectionOfConcreting.DOCmCy ||
                direction == DirectionOfConcreting.DOCpCy)
            {
                Point vectorSotire = typSteny ==1 ? 
                    polygon[0] : 
                    polygon[polygon.Count - 2];

                Vector vectorBodu = (xSegment2D ?? segments2D.First().Key).GetDirectionOfSegment(ref vectorSotire, typSteny == 1 ? 0d : 1d);
              

                // `Vector.AngleBetween` returns degrees in -180..180, so the absolute value lies
                // in 0..180.
                loadPulsationAngle = Math.Abs(Vector.AngleBetween(new Vector(1, 0), vectorBodu));
            }
            // Minus directions measure from the opposite end; for example, a length of 10 and a
            // spacing of 3 give 7.
            if (direction == DirectionOfConcreting.DOCmCy ||
                direction == DirectionOfConcreting.DOCmCx)
            {
                supportValue = sotirelengthTemp - supportValue;
            }

            IMaterialDiagramConcrete pOEPDisplacementFieldFactory = IDRcalcCase.Material.OfType<IMaterialDiagramConcrete>().FirstOrDefault(layerFilter.MatchesConcreteMaterial);
            foreach (double reinfBarDiameter in reinfBarsHorizonalDiameter)
            {
                // Plus directions add each offset and minus directions subtract it; for example, 7
                // with offsets 0.2 and 0.5 under DOCmCx gives positions 6.8 and 6.5.
                double reinfPozicion = supportValue;
                if (direction == DirectionOfConcreting.DOCpCy ||
                direction == DirectionOfConcreting.DOCpCx)
                {
                    reinfPozicion += reinfBarDiameter;
                }
                else
                {
                    reinfPozicion -= reinfBarDiameter;
                }
                // Without a matching concrete material each offset adds 1, so the average comes
                // out as exactly 1.
                if (pOEPDisplacementFieldFactory != null)
                {
                    res += pOEPDisplacementFieldFactory.GetPulsationOfAngle(sotirelengthTemp, reinfPozicion, loadPulsationAngle);
                }
                else
                {
                    res += 1;
                }
            }
            // `res` is the mean of the per-offset values.
            res /= reinfBarsHorizonalDiameter.Count();

            nodePairs.Add(Tuple.Create(node, nodeToStructure));
            CBush nest = new CBush();
            nest.SetCommon_Node(nodeToStructure.GetCommon());

            nest.SetCommon_Support(node.GetCommon());
            // The axis follows the first polygon edge on the start side or the last edge on the
            // end side, and is then reversed. For example, (0,0) and (2,0) give (-2,0), which
            // normalizes to (-1,0) and flips to (1,0).
            Vector xAxisSize;
            if (typSteny == 1)
            {
                xAxisSize = polygon[0] - polygon[1];
            }
            else
            {
                xAxisSize = polygon[polygon.Count - 1] - polygon[polygon.Count - 2];
            }
            xAxisSize.Normalize();
            xAxisSize = xAxisSize * -1d;
            // The bush's coordinate system has Z as its vertical axis and the computed planar
            // vector as its x axis.
            nest.SetDirector(AddCordElement(node, new Vector3D(0,0,1), new Vector3D(xAxisSize.X,xAxisSize.Y,0)));

            nest.SetCondUX(double.NaN);
            nest.SetCondUY(double.NaN);
            nest.SetCondUZ(double.NaN);
            nest.SetCommon_ConnectivityDOF(0);

            // `excreg` is 1 by default and 0 for walls that have a structure; it is stored in the
            // model's material map under the bush's activation key.
            int excreg = 1;
            layerFilter.Material = reinforcement2D.Material;

            if (layerFilter.Member != null && layerFilter.Member is Wall2D && (layerFilter.Member as Wall2D).HasStructure)
            {
                // `TryGetValue` overwrites its out argument even when the lookup fails, so the
                // original material is assigned again in that case.
                if (!materialReplacements.TryGetValue(reinforcement2D.Material, out layerFilter.Material))
                {
                    layerFilter.Material = reinforcement2D.Material;
                }
                excreg = 0;
            }

            // The connectivity DOF of 0 set earlier is replaced here with the index resolved from
            // `res`.
            nest.SetCommon_ConnectivityDOF(ResolveBarIndex(IDRcalcCase, layerFilter.Member ?? segments2D.First().Value, res, typSteny == 1, reinforcement2D));
            // A bush whose pressure activation is -100 is never added to the model and gets no
            // constraints.
            if (nest.GetCommon_Case_pressure_load_activation() != -100)
            {
                // Activation values below 1 replace the connectivity DOF with the id of the first
                // 1D element, if the model has one.
                if (nest.GetCommon_Case_pressure_load_activation() < 1)
                {
                    var i1dtopology = analysisModel.ElementsOfType1D().FirstOrDefault();
                    if (i1dtopology != null)
                    {
                        nest.SetCommon_ConnectivityDOF(i1dtopology.GetId());
                    }
                }
                nest.SetCommon_Case_polynom_load_activation(cBushPropertySetter.CreateActivator());
                bool aktivStoja = cBushPropertySetter.IsFulfilled(nest, nest.GetCommon_Case_polynom_load_activation());
                analysisModel.CBushes().Add(nest);
                analysisModel.Materials()[nest.GetCommon_Case_polynom_load_activation()] = excreg;
                // A null index list runs once with -1. That constraint is not added to the model;
                // it is kept in `supportConstraintPairs` with a null support instead.
                foreach (int batchLayerBatchGraphicalObjectIndice in batchesLayerGraphicalObjectIndices ?? new List<int> { -1 })
                {
                    SinglePointConstraint newspc = new SinglePointConstraint();
                    newspc.Init();
                    newspc.SetMaterial(batchLayerBatchGraphicalObjectIndice);
                    newspc.SetNodeName(node.GetCommon());
                    newspc.SetValue(5, 0);
                    if (batchLayerBatchGraphicalObjectIndice != -1)
                    {
                        // Each constraint added to the model gets the next number from the shared
                        // `constraintCounter`.
                        newspc.SetInfNumber(++constraintCounter);
                        analysisModel.SinglePointConstraints().Add(newspc);
                    }
                    else
                    {
                        supportConstraintPairs.Add(Tuple.Create<Support, SinglePointConstraint>(null, newspc));
                    }
                }
            }
        }
    }
}
