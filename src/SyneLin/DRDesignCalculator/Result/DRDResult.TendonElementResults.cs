/*
 * Turns 2D results into 1D results along one tendon. The 2D results come from bond elements or 2D
 * finite elements linked to the tendon's 1D reinforcement elements. CollectResults first maps each
 * of the tendon's 1D elements, via analysisModel.IdentificationMap, to a bond element or else a 2D
 * element, and records the reverse link in a dictionary. It then reads each linked element's
 * results from the given reader, keeping all stages or one, and builds a ResultElement1D with a
 * start and an end position. The values of these positions are copied from the 2D result nodes
 * whose ids match the 1D element's first and second node. All bond-derived results are added
 * before any from plain 2D elements.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Base result object. Contains AnalysisModel.
	/// </summary>
	public abstract partial class DRDResult : IDisposable
	{
        /// <summary>
        /// Returns null when the model or reader is missing or the tendon has no 1D elements,
        /// otherwise a list that may be empty. Each nodeComparisonList pair copies 2D node slot
        /// Item2 into 1D position slot Item1. A tendonStage of -1 keeps every stage's results; any
        /// other value keeps at most the first result with that stage.
        /// </summary>
        private IEnumerable<ResultElement1D> CollectResults(ITendon2D tendon, ResultElement2DReader UnityReader, ResultElement1DReader.ResultType resultType, IList<Tuple<int, int>> nodeComparisonList, int tendonStage)
        {
            if (analysisModel == null || UnityReader == null)
            {
                return null;
            }
            IList<IFemElement1D> list;
            // A tendon without an entry yields null rather than an empty list, so callers can tell
            // "not in the model" from "no results".
            if (!analysisModel.ReinforcementElement1Ds.TryGetValue(tendon.Id, out list))
            {
                return null;
            }
            IList<ResultElement1D> list2 = new List<ResultElement1D>();
            IList<IConcreteReinforcementBondElement> list3 = new List<IConcreteReinforcementBondElement>();
            IList<IFemElement2D> list4 = new List<IFemElement2D>();
            // Maps a linked bond or 2D element id back to the 1D element id, so a result read for
            // the 2D side can be tied to its 1D element. If two 1D elements map to the same id,
            // the later one overwrites the earlier.
            IDictionary<int, int> dictionary = new Dictionary<int, int>();
            foreach (IFemElement1D femElement1D in list)
            {
                int itemId;
                // 1D elements with no IdentificationMap entry are skipped and contribute no
                // result.
                if (analysisModel.IdentificationMap.TryGetValue(femElement1D.Id, out itemId))
                {
                    var item = new
                    {
                        itemId
                    };
                    // Bond elements take precedence. The 2D element search below runs only when no
                    // bond element has this id. Both searches scan their whole collection once per
                    // 1D element.
                    IConcreteReinforcementBondElement concreteReinforcementBondElement = analysisModel.ConcreteReinforcementBondElements.FirstOrDefault((IConcreteReinforcementBondElement f) => f.Id == item.itemId);
                    if (concreteReinforcementBondElement != null)
                    {
                        list3.Add(concreteReinforcementBondElement);
                        dictionary[item.itemId] = femElement1D.Id;
                    }
                    else
                    {
                        IFemElement2D femElement2D = analysisModel.FemElements2D.FirstOrDefault((IFemElement2D f) => f.Id == item.itemId);
                        if (femElement2D != null)
                        {
                            list4.Add(femElement2D);
                            dictionary[item.itemId] = femElement1D.Id;
                        }
                    }
                }
            }
            foreach (IConcreteReinforcementBondElement concreteReinforcementBondElement2 in list3)
            {
                // The reader may return several results for one element, for example one per
                // stage.
                IList<ResultBondElement2D> list5 = UnityReader.GetResults(concreteReinforcementBondElement2);
                IList<ResultBondElement2D> list6 = new List<ResultBondElement2D>();
                if (tendonStage == -1)
                {
                    list6 = list5;
                }
                else
                {
                    // Take(1) leaves at most one result per element for the requested stage. An
                    // element with no result in that stage adds nothing to the output.
                    list6 = list5.Where((ResultBondElement2D s) => s.Stage == tendonStage).Take(1).ToList();
                }
                using (IEnumerator<ResultBondElement2D> enumerator3 = list6.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        ResultBondElement2D resultBondElement2D = enumerator3.Current;
                        int fem1DelementId;
                        // Turns the result's element id back into the 1D element id recorded
                        // above, which then selects the 1D element from the tendon's list.
                        dictionary.TryGetValue(resultBondElement2D.Element.Id, out fem1DelementId);
                        IFemElement1D fem1Delement = list.FirstOrDefault((IFemElement1D f) => f.Id == fem1DelementId);
                        // The 2D result's Index is carried over to the new 1D result.
                        ResultElement1D resultElement1D = ResultElement1D.Create(fem1Delement, resultBondElement2D.Index);
                        ResultElement1DPosition resultElement1DPosition = null;
                        // Only the Strains and Stresses cases create a position. The start
                        // position is built with 0f and 0, the end position below with 1f and 1.
                        switch (resultType)
                        {
                            case ResultElement1DReader.ResultType.Strains:
                                resultElement1DPosition = ResultElement1DPosition.CreateStrain(0f, 0);
                                break;
                            case ResultElement1DReader.ResultType.Stresses:
                                resultElement1DPosition = ResultElement1DPosition.CreateStress(0f, 0);
                                break;
                        }
                        // The start position takes its values from the 2D result node whose ID
                        // equals the 1D element's first node id.
                        ResultElement2DNode resultElement2DNode = resultBondElement2D.Nodes.FirstOrDefault((ResultElement2DNode fNode) => fNode.ID == fem1Delement.Nodes[0].Id);
                        // For a pair (2, 5), node value 5 is written into position slot 2. Pairs
                        // are applied in list order, so a later pair with the same Item1
                        // overwrites an earlier one.
                        foreach (Tuple<int, int> tuple in nodeComparisonList)
                        {
                            resultElement1DPosition[tuple.Item1] = resultElement2DNode[tuple.Item2];
                        }
                        // Up receives the start position first and the end position second. This
                        // gives each 1D result its two positions in node order.
                        resultElement1D.Up.Add(resultElement1DPosition);
                        switch (resultType)
                        {
                            case ResultElement1DReader.ResultType.Strains:
                                resultElement1DPosition = ResultElement1DPosition.CreateStrain(1f, 1);
                                break;
                            case ResultElement1DReader.ResultType.Stresses:
                                resultElement1DPosition = ResultElement1DPosition.CreateStress(1f, 1);
                                break;
                        }
                        // The end position uses the 2D result node matching the 1D element's
                        // second node.
                        resultElement2DNode = resultBondElement2D.Nodes.FirstOrDefault((ResultElement2DNode fNode) => fNode.ID == fem1Delement.Nodes[1].Id);
                        foreach (Tuple<int, int> tuple2 in nodeComparisonList)
                        {
                            resultElement1DPosition[tuple2.Item1] = resultElement2DNode[tuple2.Item2];
                        }
                        resultElement1D.Up.Add(resultElement1DPosition);
                        list2.Add(resultElement1D);
                    }
                }
            }
            // Repeats the bond-element pass for 2D elements that had no bond element with the same
            // id, with the same stage filter and the same node copying.
            using (IEnumerator<IFemElement2D> enumerator4 = list4.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    IFemElement2D femElement2D2 = enumerator4.Current;
                    IList<ResultElement2D> list7 = UnityReader.GetResults(femElement2D2);
                    IList<ResultElement2D> list8 = new List<ResultElement2D>();
                    if (tendonStage == -1)
                    {
                        list8 = list7;
                    }
                    else
                    {
                        // As for bond results, a specific stage keeps only the first matching
                        // result per element.
                        list8 = list7.Where((ResultElement2D s) => s.Stage == tendonStage).Take(1).ToList();
                    }
                    foreach (ResultElement2D resultElement2D2 in list8)
                    {
                        int fem1DelementId2;
                        // Looks up the 1D element this 2D element was linked to in the mapping
                        // loop.
                        dictionary.TryGetValue(resultElement2D2.Element.Id, out fem1DelementId2);
                        IFemElement1D fem1Delement2 = list.FirstOrDefault((IFemElement1D f) => f.Id == fem1DelementId2);
                        ResultElement1D resultElement1D2 = ResultElement1D.Create(fem1Delement2, resultElement2D2.Index);
                        ResultElement1DPosition resultElement1DPosition2 = null;
                        switch (resultType)
                        {
                            case ResultElement1DReader.ResultType.Strains:
                                resultElement1DPosition2 = ResultElement1DPosition.CreateStrain(0f, 0);
                                break;
                            case ResultElement1DReader.ResultType.Stresses:
                                resultElement1DPosition2 = ResultElement1DPosition.CreateStress(0f, 0);
                                break;
                        }
                        // The 2D result node matching the 1D element's first node fills the start
                        // position.
                        ResultElement2DNode resultElement2DNode2 = resultElement2D2.Nodes.FirstOrDefault((ResultElement2DNode fNode) => fNode.ID == fem1Delement2.Nodes[0].Id);
                        foreach (Tuple<int, int> tuple3 in nodeComparisonList)
                        {
                            resultElement1DPosition2[tuple3.Item1] = resultElement2DNode2[tuple3.Item2];
                        }
                        resultElement1D2.Up.Add(resultElement1DPosition2);
                        switch (resultType)
                        {
                            case ResultElement1DReader.ResultType.Strains:
                                resultElement1DPosition2 = ResultElement1DPosition.CreateStrain(1f, 1);
                                break;
                            case ResultElement1DReader.ResultType.Stresses:
                                resultElement1DPosition2 = ResultElement1DPosition.CreateStress(1f, 1);
                                break;
                        }
                        // The node matching the second node fills the end position.
                        resultElement2DNode2 = resultElement2D2.Nodes.FirstOrDefault((ResultElement2DNode fNode) => fNode.ID == fem1Delement2.Nodes[1].Id);
                        foreach (Tuple<int, int> tuple4 in nodeComparisonList)
                        {
                            resultElement1DPosition2[tuple4.Item1] = resultElement2DNode2[tuple4.Item2];
                        }
                        resultElement1D2.Up.Add(resultElement1DPosition2);
                        list2.Add(resultElement1D2);
                    }
                }
            }
            // Bond-derived results come first, then 2D-element results, each group in the order
            // its elements were linked in the mapping loop.
            return list2;
        }
    }
}
