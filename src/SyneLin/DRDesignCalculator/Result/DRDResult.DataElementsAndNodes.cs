/*
 * Gathers analysis results for reinforcement, tendons and member parts out of the analysis model.
 * BuildElementPairs finds a source element by id, reads 1D results at its two ends, and pairs
 * start and end results by index. The GetDataElements overloads turn a reinforcement, a tendon or
 * an id into 1D FEM elements and join the reader's data elements for them. CollectNodes gathers
 * the node ids of a member part's 2D, polygonal 2D and 3D elements and returns node results for
 * those nodes. Each method returns null when analysisModel or the reader is null, or when its
 * source cannot be resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using CI;
using AnalysisModel;
using PrideZa.Diagnostics;
using SyneLin.DRDesign.Utilities;
using CI.Geometry3D;
using CI.DataModel;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Returns start/end result pairs for the element with reinfId. A nodeNumber of -1 keeps
        /// every result; any other value keeps only results whose "NodeNumber" data entry equals
        /// it.
        /// </summary>
        private IList<Tuple<ResultElement1DBase, ResultElement1DBase>> BuildElementPairs(int reinfId, ResultElement1DReader reader, ResultElement1DReader.ResultType eResultType, IList<Tuple<int, int>> sectionNodeNumbers, int nodeNumber)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            // The id is searched among 1D FEM elements first and then in the reinforcement model.
            // A 1D element that does not implement IAnalysisElemBase becomes null through the
            // cast, so the search falls back to the reinforcement model.
            IAnalysisElemBase sourceElem = analysisModel.GetFEMModel().OfType<IFemElement1D>()
                .FirstOrDefault(r => r.ID == reinfId) as IAnalysisElemBase;

            if (sourceElem == null)
            {
                sourceElem = analysisModel.GetConcretReinforcementModel()
                    .FirstOrDefault(r => r.ID == reinfId);

                if (sourceElem == null)
                {
                    return null;
                }
            }

            IList<ResultElement1DBase> resultsStart = new List<ResultElement1DBase>();
            IList<ResultElement1DBase> resultsEnd = new List<ResultElement1DBase>();

            List<IFemElement1D> elemsRf = analysisModel.GetFEMModel().Where(r => r is IFemElement1D).Select(r => r as IFemElement1D).ToList();

            // Pass 0 fills resultsStart and pass 1 fills resultsEnd. A CBush gives a different
            // element number for each end (local A, then local B). An
            // IConcreteReinforcementBushElement gives the same number in both passes, so both
            // lists get the same results. Any other source leaves femNumb at 0.
            for (int i = 0; i < 2; i++)
            {
                int femNumb = 0;
                CBush cbush = sourceElem as CBush;
                if (cbush != null)
                {
                    femNumb = (i == 0) ? cbush.GetLocalA() : cbush.GetLocalB();
                }
                else
                {
                    var rfCcbushElem = sourceElem as IConcreteReinforcementBushElement;

                    if (rfCcbushElem != null)
                    {
                        femNumb = rfCcbushElem.GetFemElem1DNumber();
                    }
                }

                IList<ResultElement1DBase> results = new List<ResultElement1DBase>();
                // The end element number is resolved in the reinforcement model first. Only if it
                // is not there is it looked up among the 1D FEM elements further down. An end
                // found in neither place adds nothing to its list.
                var rfBushElem = analysisModel.GetConcretReinforcementModel().FirstOrDefault(r => r.ID == femNumb);

                if (rfBushElem != null)
                {
                    List<ResultElement1DBase> resultsOnBeam = reader.Results(rfBushElem).ToList();

                    // With -1 the reader's list is taken as it is. With any other value, only the
                    // entries whose "NodeNumber" matches are copied.
                    if (nodeNumber == -1)
                    {
                        results = resultsOnBeam;
                    }
                    else
                    {
                        // select from only by node number
                        results.AddRange(resultsOnBeam.FindAll((x) => ((int)x.DataElement["NodeNumber"]) == nodeNumber));
                    }

                    if (i == 0)
                    {
                        resultsStart.AddRange(results);
                    }
                    else
                    {
                        resultsEnd.AddRange(results);
                    }
                }
                else
                {
                    var reinfElem = elemsRf.Find(r => r.ID == femNumb);
                    if (reinfElem != null)
                    {
                        List<ResultElement1DBase> resultsOnBeam = reader.Results(reinfElem).ToList();


                        // Same node filtering as the reinforcement-model branch, applied to
                        // results read from a plain 1D FEM element.
                        if (nodeNumber == -1)
                        {
                            results = resultsOnBeam;
                        }
                        else
                        {
                            // select from only by node number
                            results.AddRange(resultsOnBeam.FindAll((x) => ((int)x.DataElement["NodeNumber"]) == nodeNumber));
                        }

                        if (i == 0)
                        {
                            resultsStart.AddRange(results);
                        }
                        else
                        {
                            resultsEnd.AddRange(results);
                        }
                    }
                }
            }

            IList<Tuple<ResultElement1DBase, ResultElement1DBase>> allResults = new List<Tuple<ResultElement1DBase, ResultElement1DBase>>();

            int countStart = resultsStart.Count;
            int countEnd = resultsEnd.Count;
            // Pairs are built only when both ends have the same count or one end is empty. With
            // any other mismatch the method returns an empty list, not null. For example, 3 start
            // and 0 end results give (s0,null), (s1,null), (s2,null). 3 start and 2 end results
            // give no pairs.
            if (countStart == countEnd || countStart == 0 || countEnd == 0)
            {
                for (int k = 0; k < Math.Max(countStart, countEnd); k++)
                {
                    // The k-th start result is paired with the k-th end result. A missing side is
                    // filled with null.
                    allResults.Add(Tuple.Create((k < countStart) ? resultsStart[k] : null, (k < countEnd) ? resultsEnd[k] : null));
                }
            }

            return allResults;
        }

        /// <summary>
        /// Maps the reinforcement to its 1D FEM elements. If that mapping fails, the method returns
        /// null. Otherwise it joins each element's data elements, following the order of femElems.
        /// </summary>
        private IEnumerable<DataElement1D> GetDataElements(IReinforcement reinf, DataElement1DReader reader)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IList<IFemElement1D> femElems;
            if (!analysisModel.GetFEMModel().FemElement1DFrom(reinf, out femElems))
            {
                return null;
            }

            IList<DataElement1D> dataRes = new List<DataElement1D>();
            foreach (IFemElement1D rfFemElem in femElems)
            {
                IList<DataElement1D> results = reader.GetResults(rfFemElem);
                dataRes.AddRange(results);
            }

            return dataRes;
        }

        /// <summary>
        /// Same steps as the reinforcement overload, using the tendon's 1D FEM elements.
        /// </summary>
        private IEnumerable<DataElement1D> GetDataElements(ITendon2D tendon, DataElement1DReader reader)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IList<IFemElement1D> femElems;
            if (!analysisModel.GetFEMModel().FemElement1DFrom(tendon, out femElems))
            {
                return null;
            }

            IList<DataElement1D> dataRes = new List<DataElement1D>();
            foreach (IFemElement1D rfFemElem in femElems)
            {
                IList<DataElement1D> results = reader.GetResults(rfFemElem);
                dataRes.AddRange(results);
            }

            return dataRes;
        }

        /// <summary>
        /// When the id is a 1D FEM element, its data elements are copied into a new list. When the
        /// id is only a reinforcement bush element, an empty list is returned. An id found in
        /// neither place returns null, so callers can tell a known element without data from an
        /// unknown id.
        /// </summary>
        private IEnumerable<DataElement1D> GetDataElements(int reinfId, DataElement1DReader reader)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IFemElement1D sourceElem = analysisModel.GetFEMModel().OfType<IFemElement1D>()
                .FirstOrDefault(r => r.ID == reinfId);

            if (sourceElem == null)
            {
                IConcreteReinforcementBushElement element = analysisModel.GetConcretReinforcementModel().FirstOrDefault(r => r.ID == reinfId);
                if (element != null)
                {
                    return new List<DataElement1D>();
                }
                else
                {
                    return null;
                }
            }
            List<DataElement1D> results2 = new List<DataElement1D>();
            IList<DataElement1D> results3 = reader.GetResults(sourceElem);
            results2.AddRange(results3);
            return results2;
        }

        /// <summary>
        /// A nodeNumber of -1 returns every result for each collected node. Any other value keeps
        /// at most the first result per node whose "NodeNumber" matches.
        /// </summary>
        private IEnumerable<ResultNode> CollectNodes(MemberPart memberPart, ResultNodeReader reader, int nodeNumber)
        {
            if (analysisModel == null || reader == null)
            {
                return null;
            }

            IList<IFemElement2D> femElems2D;
            bool supported2D = analysisModel.GetFEMModel().FemElement2DFrom(memberPart, out femElems2D);
            IList<IFemElement2DPoly> femElems2DPoly;
            bool supported2Dp = analysisModel.GetFEMModel().FemElement2DPolyFrom(memberPart, out femElems2DPoly);
            IList<IFemElement3D> femElems3D;
            bool supported3D = analysisModel.GetFEMModel().FemElement3DFrom(memberPart, out femElems3D);

            // Null is returned only when none of the three element mappings succeeds. One
            // successful mapping is enough to continue.
            if (!(supported2D || supported2Dp || supported3D))
            {
                return null;
            }

            IList<ResultNode> allResults = new List<ResultNode>();
            // Neighbouring elements share nodes. The set keeps each node id once, so each node's
            // results are read only once.
            var memberpartNodes = new HashSet<int>();

            // fem2D
            if (supported2D)
            {
                foreach (IFemElement2D rfFemElem in femElems2D)
                {
                    memberpartNodes.Add(rfFemElem.Node1Id);
                    memberpartNodes.Add(rfFemElem.Node2Id);
                    memberpartNodes.Add(rfFemElem.Node3Id);
                    // Quad elements add their fourth node. Triangles add only three.
                    if (rfFemElem.IsQuad4)
                    {
                        memberpartNodes.Add(rfFemElem.Node4Id);
                    }
                }
            }

            // fem2Dpoly
            if (supported2Dp)
            {
                foreach (IFemElement2DPoly rfFemElem in femElems2DPoly)
                {
                    // Polygonal elements add only their center node, not their corner nodes.
                    memberpartNodes.Add(rfFemElem.NodeCenter.Id);
                }
            }

            // fem3D
            if (supported3D)
            {
                foreach (IFemElement3D rfFemElem in femElems3D)
                {
                    foreach (int nodenr in rfFemElem.Nodes())
                    {
                        memberpartNodes.Add(nodenr);
                    }
                }
            }

            //global id
            foreach (CI.Geometry3D.IPoint3D node in analysisModel.GetFEMModel().Nodes())
            {
                // All model nodes are scanned in model order, and only those in the collected set
                // are read. The results therefore follow the FEM model's node order, not the
                // element order. The cast to IModelItem supplies the node id.
                if (memberpartNodes.Contains((node as IModelItem).Id))
                {
                    IList<ResultNode> nodeResults = reader.GetResults(node);
                    if (nodeNumber == -1)
                    {
                        allResults.AddRange(nodeResults);
                    }
                    else
                    {
                        // Unlike the 1D filtering above, only the first matching result per node
                        // is kept. A node with no match adds nothing.
                        ResultNode findNode = nodeResults.FirstOrDefault(x => x.DataElement["NodeNumber"].Equals(nodeNumber));
                        if (findNode != null)
                        {
                            allResults.Add(findNode);
                        }
                    }
                }
            }

            return allResults;
        }
    }
}
