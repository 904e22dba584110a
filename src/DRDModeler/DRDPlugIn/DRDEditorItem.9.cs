/*
 * Computes a crack-width value (w/wlim, w or sr) for the reinforcement element at a picked point
 * of a 2D member. It returns tooltip data for one increment or chart data across increments.
 * GetResultDataCrack first obtains an SLS non-linear result, either for the calc case of the first
 * stored crack-width record or for the current drawing. It then gathers, per result type, the
 * element's 1D results, the bar's 1D data and the wall 2D results, adding long-term results when a
 * long-term increment applies. Next it indexes wall mesh nodes by coordinate and finds the nodes
 * around each 1D entry's embedment zones. It evaluates the crack check at those nodes, keeps the
 * largest value, writes it into the entry and reads it back into the returned data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using CI;
using CI.Geometry2D;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;

namespace DRDModeler.DRDPlugIn {
    public partial class DRDEditorItem : IDRDEditorItem
    {
        /// <summary>
        /// Returns crack data for the reinforcement element at (x, y) of the result map. It returns
        /// null when there is no SLS result, no element at that point, no crack-width check or no
        /// evaluated value. With tooltip true, one increment (the one chosen in the drawing setup)
        /// is evaluated and returned as ResultTooltipData. Otherwise every increment is read and
        /// returned as ResultChartData. Each computed value is written into slot 0 of the first
        /// ResultPosition of the 1D result entry being evaluated.
        /// </summary>
        ResultBaseData GetResultDataCrack(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            IDRDResultNonLinear nonlinearResult = null;
            // Only the collection under key 1 is consulted, and only when it holds at least one
            // reinforcement record; its first record names the calc case whose result is fetched.
            if (checkResultsData != null && checkResultsData.CrackWidthCollection.ContainsKey(1) && checkResultsData.CrackWidthCollection[1].Reinforcement.Count > 0)
            {

                var firstCrack = checkResultsData.CrackWidthCollection[1].Reinforcement.FirstOrDefault();
                // A record whose CalcCase matches no case in model2D leaves nonlinearResult null,
                // which sends control to the drawing fallback below.
                var calcCaseFromResults = firstCrack != null ? model2D.Cases.FirstOrDefault(it => it.UniqueId == firstCrack.CalcCase) : null;
                if (calcCaseFromResults != null)
                {
                    // The dispatcher receives the model through a delegate plus the workspace data
                    // and design setup; here it only supplies the result of the found calc case.
                    var checkDispatcher = new CheckDispatcher(() => model2D, this.DataWs, this.DRDesignSetup);
                    nonlinearResult = checkDispatcher.GetDRDResultForCalcCase(calcCaseFromResults) as IDRDResultNonLinear;
                }
                
            }
            // Everything below reads this SLS view of the result: its result map, increments,
            // analysis model and result readers.
            var result = nonlinearResult as DRDResultSLS;
                
            if (nonlinearResult == null)
            {
                // Fallback to the SLS result of the current drawing; without it, or when it holds
                // no results, there is nothing to evaluate.
                result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.SLS, null) as DRDResultSLS;
                if (result == null || !result.HasResult)
                    return null;
            }

            var resultMap = result.ResultMap;
            // The picked point selects one reinforcement FEM element, and every 1D result read
            // below is for this element's ID.
            var element = resultMap.GetReinforcementElement(x, y);
            if (element != null)
            {
                // Without a crack-width check definition no evaluation runs, and the method ends
                // with null.
                var oneCheck = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined);
                var crackWidthSettings = CheckDispatcher.GetCrackWidthSettings(myWsData);

                var crack = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out string modelType);
                // The model type of the extreme crack-width record is made active before the check
                // is built, because the check is constructed from result.ActiveModel.Model.
                result.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(crack.ModelType));

                // The check receives the short-term and long-term crack-width limits from the
                // settings; later it is fed positions, node results and variables per node and
                // returns one value per call.
                var check = oneCheck != null ? new SyneLin.DRDesignCalculator.Check.CrackCheckValue1D(oneCheck.CheckName, result.ActiveModel.Model, crackWidthSettings.GetWstLimit(), crackWidthSettings.GetWltLimit()) : null;
                // modelIndex picks which increments are read: the actual SLS increment for a
                // tooltip, or -1 for a chart. modelColorIndex is the last increment evaluated. For
                // example, with 8 increments a chart gets -1 and 7, while a tooltip on increment 3
                // gets 3 and 3.
                var modelIndex = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType)) : -1;
                var modelColorIndex = tooltip ? modelIndex : result.NumberIncrement - 1;
                // The check is built above only when oneCheck was found, and this test guards the
                // block that uses it.
                if (oneCheck != null)
                {
                    // Lists of 1D results, 1D data and 2D results are collected per type; the
                    // long-term dictionaries stay null unless a separate long-term increment is
                    // needed.
                    Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> logResult1D = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                    IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> logResult1DLongTerm = null;
                    IDictionary<DataType, List<DataElement1D>> logData1D = new Dictionary<DataType, List<DataElement1D>>();
                    IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> logResult2D = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> logResult2DLongTerm = null;
                    // Holds the increment treated as the long-term state, or -1 while none at or
                    // before modelColorIndex has been found.
                    int numberIncrementLongTerm = -1;
                    IEnumerable<int> keysL;

                    var cs = result as IDRDResultNonLinear;

                    //pokud existuje z jednotlivych priroustku i long term, pak ji vychazime
                    keysL = cs.SubCaseIncrementInxs(SubCaseType.LongTerm);
                    // Only the largest long-term increment is compared. With long-term increments
                    // {2, 5} and modelColorIndex 7 it gives 5. With modelColorIndex 4, the largest
                    // (5) lies beyond it, so the value stays -1 and the serviceability increments
                    // are tried next.
                    if (keysL.Any())
                    {
                        var maxkey = keysL.Max();
                        if (maxkey <= modelColorIndex)
                        {
                            numberIncrementLongTerm = maxkey;
                        }
                    }

                    //pokud neni long term pak priroustek serviceability
                    if (numberIncrementLongTerm == -1)
                    {
                        keysL = cs.SubCaseIncrementInxs(SubCaseType.ServiceabilityLoadNoCrackWidth);
                        // Same rule as above: the largest serviceability increment counts only
                        // when it is not past modelColorIndex.
                        var maxkey = keysL.Max();
                        if (maxkey <= modelColorIndex)
                        {
                            numberIncrementLongTerm = maxkey;
                        }
                    }

                    //pokud neni ani serviceability pak priroustek charakteristicky
                    if (numberIncrementLongTerm == -1)
                    {
                        keysL = cs.SubCaseIncrementInxs(SubCaseType.Characteristic);
                        // This is the last candidate, under the same rule. If it is also past
                        // modelColorIndex, the long-term dictionaries stay null and no long-term
                        // data is used.
                        var maxkey = keysL.Max();
                        if (maxkey <= modelColorIndex)
                        {
                            numberIncrementLongTerm = maxkey;
                        }
                    }

                    // Pokud posledni je v necem LT pak definuji slovíky
                    if (numberIncrementLongTerm != -1 && keysL.Max() < modelColorIndex)
                    {
                        // keysL is now the set of the subcase that produced
                        // numberIncrementLongTerm, so its maximum equals that increment. Separate
                        // long-term lists are needed only when it lies strictly before
                        // modelColorIndex; the equal case is handled by aliasing further down.
                        logResult1DLongTerm = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        logResult2DLongTerm = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }

                    // Each reader maps a value name to a pair of result type and index. Grouping
                    // by type gives one entry per result type, so each type is fetched once. For
                    // example, three readers, two on one type and one on another, give two
                    // entries; readers with a null pair are dropped.
                    var result1DReaders = check.GetValueReaders1D();

                    List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> results1D = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();

                    foreach (var group in result1DReaders.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                    {
                        IList<Tuple<string, int>> allFormulasOfOneResultType = new List<Tuple<string, int>>();
                        foreach (var val in group)
                        {
                            allFormulasOfOneResultType.Add(Tuple.Create(val.Key, val.Value.Item2));
                        }

                        // tady vznikne nejakej seznam r=(result_type_jedne_hodnoty, seznam_hodnot(nazev_hodnoty, index_za_sebou_jdouci))
                        Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> r = Tuple.Create(group.Key, allFormulasOfOneResultType);
                        results1D.Add(r);
                    }

                    // Data readers are grouped the same way, keyed by DataType instead of a 1D
                    // result type.
                    var dataReaders = check.GetDataValueReaders1D();
                    List<Tuple<DataType, IList<Tuple<string, int>>>> data1D = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
                    foreach (var group in dataReaders.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                    {
                        IList<Tuple<string, int>> allFormulasOfOneResultType = new List<Tuple<string, int>>();
                        foreach (var val in group)
                        {
                            allFormulasOfOneResultType.Add(Tuple.Create(val.Key, val.Value.Item2));
                        }

                        Tuple<DataType, IList<Tuple<string, int>>> dr = Tuple.Create(group.Key, allFormulasOfOneResultType);
                        data1D.Add(dr);
                    }

                    // reinf1 is the analysis-model entry matched to the picked element, and
                    // myReinforcment is the member reinforcement with the same unique ID. First
                    // throws when either has no match, so the picked element must belong to a
                    // mapped reinforcement. reinf1's FEM element IDs later limit the corner search
                    // to this bar.
                    var reinf1 = result.AnalysisModel.MapStructuralElem1D.First(it => SameRebar(element, it.Value));
                    var myReinforcment = model2D.Member.AllReinforcements.First(it => SameRebarUniqueId(reinf1, it));
            
                    foreach (var ritem in results1D)
                    {
                        // Reads this type's results for the picked element at modelIndex; a null
                        // return leaves the type out of logResult1D.
                        IEnumerable<ResultElement1DBase> resultsPrutROne = result.GetResult1D(ritem.Item1, element.ID, modelIndex);
                        
                        if (resultsPrutROne != null)
                        {
                            List<ResultElement1D> resultsOneRresult;
                            // The list for a type is created on its first hit and then reused, so
                            // repeated reads of one type append to a single list.
                            if (!logResult1D.TryGetValue(ritem.Item1, out resultsOneRresult))
                            {
                                resultsOneRresult = new List<ResultElement1D>();
                                logResult1D.Add(ritem.Item1, resultsOneRresult);
                            }

                            foreach (var valRO in resultsPrutROne.OfType<ResultElement1D>())
                            {
                                resultsOneRresult.Add(valRO);
                            }
                        }

                        // The long-term read uses the same result types. Within it, only
                        // increments up to the long-term one are kept, so each increment can
                        // pair with a long-term state at or before it.
                        if (numberIncrementLongTerm > -1 && numberIncrementLongTerm < modelColorIndex)
                        {
                            // For a chart, -1 again fetches every increment, and the Increment
                            // filter below cuts off those after the long-term one.
                            resultsPrutROne = result.GetResult1D(ritem.Item1, element.ID, modelIndex == -1 ? -1 : numberIncrementLongTerm);
                            if (resultsPrutROne != null)
                            {
                                List<ResultElement1D> resultsOneRresult;
                                if (!logResult1DLongTerm.TryGetValue(ritem.Item1, out resultsOneRresult))
                                {
                                    resultsOneRresult = new List<ResultElement1D>();
                                    logResult1DLongTerm.Add(ritem.Item1, resultsOneRresult);
                                }

                                foreach (var valRO in resultsPrutROne.OfType<ResultElement1D>().Where(it => it.Increment <= numberIncrementLongTerm))
                                {
                                    resultsOneRresult.Add(valRO);
                                }
                            }
                        }
                    }

                    foreach (var ritem in data1D)
                    {
                        // from result_reader to set_of_results
                        IEnumerable<DataElement1D> resultsPrutROne = result.GetData1D(ritem.Item1, myReinforcment);
                        // Data is read for the whole member reinforcement rather than the picked
                        // element alone, which is why element1DIndexes is needed later to find the
                        // entry of one element.
                        if (resultsPrutROne != null)
                        {
                            List<DataElement1D> resultsOneRresult;
                            if (!logData1D.TryGetValue(ritem.Item1, out resultsOneRresult))
                            {
                                resultsOneRresult = new List<DataElement1D>();
                                logData1D.Add(ritem.Item1, resultsOneRresult);
                            }
                            resultsOneRresult.AddRange(resultsPrutROne);
                        }
                    }

                    // 2D readers are grouped like the 1D ones and then read once per wall part.
                    var result2DReaders = check.GetValueReaders2D();
                    List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> results2D = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                    foreach (var group in result2DReaders.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                    {
                        IList<Tuple<string, int>> allFormulasOfOneResultType = new List<Tuple<string, int>>();
                        foreach (var val in group)
                        {
                            allFormulasOfOneResultType.Add(Tuple.Create(val.Key, val.Value.Item2));
                        }

                        //tady vznikne nejakej seznam r=(result_type_jedne_hodnoty, seznam_hodnot(nazev_hodnoty, index_za_sebou_jdouci))
                        Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> r = Tuple.Create(group.Key, allFormulasOfOneResultType);
                        results2D.Add(r);
                    }

                    foreach (var wall in model2D.Member.Parts.OfType<Wall2D>())
                    {
                        foreach (var ritem in results2D)
                        {
                            // from result_reader to set_of_results
                            IEnumerable<ResultElement2D> resultsStenaROne = result.GetResult2D(ritem.Item1, wall, modelIndex);
                            // Results of all walls are appended to one list per type, so a type's
                            // list holds the wall entries one after another; map2DIndex later
                            // finds a given element and increment inside it.
                            if (resultsStenaROne != null)
                            {
                                List<ResultElement2D> resultsOneRresult;
                                if (!logResult2D.TryGetValue(ritem.Item1, out resultsOneRresult))
                                {
                                    resultsOneRresult = new List<ResultElement2D>();
                                    logResult2D.Add(ritem.Item1, resultsOneRresult);
                                }
                                resultsOneRresult.AddRange(resultsStenaROne);
                            }

                            if (numberIncrementLongTerm > -1 && numberIncrementLongTerm < modelColorIndex)
                            {
                                resultsStenaROne = result.GetResult2D(ritem.Item1, wall, modelIndex == -1 ? -1 : numberIncrementLongTerm);
                                if (resultsStenaROne != null)
                                {
                                    List<ResultElement2D> resultsOneRresult;
                                    if (!logResult2DLongTerm.TryGetValue(ritem.Item1, out resultsOneRresult))
                                    {
                                        resultsOneRresult = new List<ResultElement2D>();
                                        logResult2DLongTerm.Add(ritem.Item1, resultsOneRresult);
                                    }
                                    // As in the 1D long-term read, wall entries after the
                                    // long-term increment are dropped.
                                    resultsOneRresult.AddRange(resultsStenaROne.Where(it => it.Increment <= numberIncrementLongTerm));
                                }
                            }
                        }
                    }

                    // jestli v poslednim prirustku je long term, pak staci z logResult1D priradit do logResult1DLongTerm
                    if (numberIncrementLongTerm == modelColorIndex)
                    {
                        // map2DIndexLongTerm is aliased in the same case, so every long-term
                        // lookup in the element loop reads the current entries.
                        logResult1DLongTerm = logResult1D;
                        logResult2DLongTerm = logResult2D;
                    }
                    
                    // priprava pro detekci bodu pruniku
                    List<IRegion2D> regions = new List<IRegion2D>();
                    // The outline of all wall geometries is searched for concave corners, where
                    // the crack direction comes from crack angles at the mesh nodes nearest those
                    // corners.
                    foreach (var wall in model2D.Member.Parts.OfType<Wall2D>())
                    {
                        regions.Add(wall.Geometry);
                    }
                    // These are lookups from grid-node key and from mesh-vertex ID to planar
                    // position. Both go to the helpers and place nodes in the coordinate lists
                    // below.
                    Dictionary<int, Point> gridNodeMap = result.AnalysisModel.MapedNodes.ToDictionary(it => it.Key, it => new Point(it.Value.X, it.Value.Y));
                    Dictionary<int, Point> vertexMap = result.AnalysisModel.Vertices.ToDictionary(it => it.ID, it => new Point(it.X, it.Y));

                    // elemL, the mesh element size, is passed to the node-matching helpers, and
                    // each search rectangle is widened by it.
                    var elemL = result.AnalysisModel.MeshSetupData.ElementSize;

                    IRegion2D regionOutline = Member2DHelper.RegionsOutline(regions, true);
                    var concaveNodes = Member2DHelper.GetConcaveVertexes(regionOutline, true);

                    IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> anglesOfCracks = null;
                    // anglesOfCracks stays null when the outline has no concave vertex, and
                    // GetCornenCrackDirection is then called with null.
                    if (concaveNodes != null && concaveNodes.Count > 0)
                    {
                        var nodes = CheckValue2DTools.GetNodeByPoint(result, concaveNodes.Select(it => it.Item2).ToList(), gridNodeMap, vertexMap, elemL);
                        anglesOfCracks = CheckValue2DTools.GetAngleOfCracks(result, nodes, modelIndex, gridNodeMap, vertexMap);
                    }
                    var cornenCrackDirection = CheckValue2DTools.GetCornenCrackDirection(anglesOfCracks, regionOutline, gridNodeMap, vertexMap);

                    // element1DIndexes maps each 1D element to its position in the first data
                    // type's list. That position is applied to every data type's list, so all of
                    // them must list elements in the same order. First throws when no data type
                    // was read, and Add throws if an element appears twice.
                    var dt1D = logData1D.Keys.First();

                    var element1DIndexes = new Dictionary<AnalysisModel.IFemElement1D, int>();
                    for (int i = 0; i < logData1D[dt1D].Count; i++)
                    {
                        element1DIndexes.Add(logData1D[dt1D][i].Element1D, i);
                    }

                    // zjisteni velikosti kryci vrstvy
                    double coverLayer = 0;
                    // Without a Member2DAttribute the cover stays 0.
                    var attribute = model2D.Member.GetAttribute<Member2DAttribute>();
                    if (attribute != null)
                        coverLayer = attribute.ConcreteCover;
                    
                    // cornerElements holds the 1D elements of this bar treated as corner elements.
                    // Each carries an angle (Item1) that replaces the node angle for that element
                    // and limits its evaluation to one node.
                    var cornerElements = CheckValue2DTools.GetCrackCornerElements1D(cornenCrackDirection,
                        new List<IReinforcement2D>() { myReinforcment }, model2D.AnalysisSetup.CrackSpacingLambda, 
                        gridNodeMap, result, element1DIndexes, logData1D, 
                        check, new HashSet<int>(reinf1.Value.Select(it => it.ID)), coverLayer);

                    IDRCalcCase calcCase = (result as IDRDResultNonLinear).CalcCase;

                    check.GetExtremeValues();

                    // These are sortable coordinate lists of wall mesh nodes. The first pair
                    // covers grid nodes of triangle, quad and poly elements, and the second pair
                    // covers poly-element vertices. Each node is added once, when first met.
                    var connectedMaps = new List<Tuple<int, double>>();
                    var connectedMapsY = new List<Tuple<int, double>>();
                    
                    var femElementsX = new List<Tuple<int, double>>();
                    var femElementsY = new List<Tuple<int, double>>();

                    // The first map lists the wall elements sharing each grid node, and the second
                    // lists the poly elements sharing each vertex.
                    var gridNodeFemElementMap = new Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>>();
                    var gridNodeAttachedFems = new Dictionary<int, IList<AnalysisModel.IAnalysisElemBase>>();

                    // partsMap links FEM elements to part IDs; elements with no entry, or whose
                    // part is not a Wall2D, are skipped.
                    var partsMap = CheckValue2DTools.GetPartsMap(result);



                    foreach (var el in result.AnalysisModel.FemElements2D)
                    {
                        if (partsMap.ContainsKey(el))
                        {
                            var part = model2D.Member.Parts.FirstOrDefault(it3 => it3.Id == partsMap[el]);

                            if (part is Wall2D)
                            {
                                // A triangle has 3 nodes and a quad 4, and GetIdNodeInOrder(j)
                                // yields the grid node at corner j.
                                for (int j = 0; j < (el.IsQuad4 == false ? 3 : 4); j++)
                                {
                                    var num = el.GetIdNodeInOrder(j);
                                    if (!gridNodeFemElementMap.TryGetValue(num, out IList<AnalysisModel.IAnalysisElemBase> femOfNode))
                                    {
                                        femOfNode = new List<AnalysisModel.IAnalysisElemBase>();
                                        gridNodeFemElementMap.Add(num, femOfNode);

                                        var point = gridNodeMap[num];
                                        connectedMaps.Add(Tuple.Create(num, point.X));
                                        connectedMapsY.Add(Tuple.Create(num, point.Y));
                                    }
                                    femOfNode.Add(el);
                                }
                            }
                        }
                    }

                    foreach (var elp in result.AnalysisModel.FemElements2DPoly)
                    {
                        if (partsMap.ContainsKey(elp))
                        {
                            var part = model2D.Member.Parts.FirstOrDefault(it3 => it3.Id == partsMap[elp]);

                            if (part is Wall2D)
                            {
                                // A poly element is registered under its single grid node and also
                                // under each of its vertices, the latter in the separate vertex
                                // map and lists.
                                int num = elp.IdGridNode;

                                if (!gridNodeFemElementMap.TryGetValue(num, out IList<AnalysisModel.IAnalysisElemBase> femOfNode))
                                {
                                    femOfNode = new List<AnalysisModel.IAnalysisElemBase>();
                                    gridNodeFemElementMap.Add(num, femOfNode);

                                    var point = gridNodeMap[num];
                                    connectedMaps.Add(Tuple.Create(num, point.X));
                                    connectedMapsY.Add(Tuple.Create(num, point.Y));
                                }

                                femOfNode.Add(elp);

                                foreach (var num2 in elp.Vertices)
                                {

                                    if (!gridNodeAttachedFems.TryGetValue(num2, out IList<AnalysisModel.IAnalysisElemBase> femOfNode2))
                                    {
                                        femOfNode2 = new List<AnalysisModel.IAnalysisElemBase>();
                                        gridNodeAttachedFems.Add(num2, femOfNode2);

                                        var point = vertexMap[num2];
                                        femElementsX.Add(Tuple.Create(num2, point.X));
                                        femElementsY.Add(Tuple.Create(num2, point.Y));
                                    }
                                    femOfNode2.Add(elp);
                                }
                            }
                        }
                    }

                    // Each list is sorted ascending by coordinate, because FindEdgeIndexes works
                    // on these lists, taking a coordinate range and returning index bounds through
                    // its ref arguments.
                    connectedMaps = connectedMaps.OrderBy(it => it.Item2).ToList();
                    connectedMapsY = connectedMapsY.OrderBy(it => it.Item2).ToList();
                    femElementsX = femElementsX.OrderBy(it => it.Item2).ToList();
                    femElementsY = femElementsY.OrderBy(it => it.Item2).ToList();

                    // Both dictionaries are created once and passed to every GetClosestNodes call,
                    // so whatever that helper keeps in them is shared by all entries of the loop.
                    Dictionary<int, IList<Point>> femNodeConnerPoints = new Dictionary<int, IList<Point>>();
                    Dictionary<AnalysisModel.IFemElement2D, double> ermitageResults = new Dictionary<AnalysisModel.IFemElement2D, double>();

                    // The first result type of each kind drives indexing: its 1D list sets the
                    // loop count, and its 2D list builds map2DIndex, whose indexes are then used
                    // in every 2D type's list.
                    var res1Type = logResult1D.Keys.First();
                    var res2Type = logResult2D.Keys.First();

                    // Maps each 2D element to a map from increment to list index. For example,
                    // entries [(E1, 0), (E1, 1), (E2, 0)] give E1: {0→0, 1→1} and E2: {0→2}. Add
                    // throws if one element has the same increment twice.
                    IDictionary<AnalysisModel.IAnalysisElemBase, IDictionary<int, int>> map2DIndex = new Dictionary<AnalysisModel.IAnalysisElemBase, IDictionary<int, int>>();
                    for (int i = 0; i < logResult2D[res2Type].Count; i++)
                    {
                        if (!map2DIndex.TryGetValue(logResult2D[res2Type][i].Element2D, out IDictionary<int, int> incrementMap))
                        {
                            incrementMap = new Dictionary<int, int>();
                            map2DIndex.Add(logResult2D[res2Type][i].Element2D, incrementMap);
                        }
                        incrementMap.Add(logResult2D[res2Type][i].Increment, i);
                    }

                    // This is either the same object as map2DIndex or built the same way from the
                    // long-term lists. It stays empty when no long-term lists exist, and is then
                    // not read.
                    IDictionary<AnalysisModel.IAnalysisElemBase, IDictionary<int, int>> map2DIndexLongTerm = new Dictionary<AnalysisModel.IAnalysisElemBase, IDictionary<int, int>>();
                    if (numberIncrementLongTerm == modelColorIndex)
                    {
                        map2DIndexLongTerm = map2DIndex;
                    }
                    else if (logResult2DLongTerm != null)
                    {
                        for (int i = 0; i < logResult2DLongTerm[res2Type].Count; i++)
                        {
                            if (!map2DIndexLongTerm.TryGetValue(logResult2DLongTerm[res2Type][i].Element2D, out IDictionary<int, int> incrementMap))
                            {
                                incrementMap = new Dictionary<int, int>();
                                map2DIndexLongTerm.Add(logResult2DLongTerm[res2Type][i].Element2D, incrementMap);
                            }
                            incrementMap.Add(logResult2DLongTerm[res2Type][i].Increment, i);
                        }
                    }

                    // Collects each 1D entry that got a value, paired with the reinforcement; it
                    // is the source of the returned data.
                    var model2DElements = new List<Tuple<IBaseBar2D, ResultElement1D>>();

                    IDictionary<int, double> map = null;
                    IReinforcement2D myRebars = null;

                    // i indexes every 1D type's list, so those lists must be aligned entry by
                    // entry.
                    for (int i = 0; i < logResult1D[res1Type].Count; i++)
                    {
                        ResultElement1D resultElement = (ResultElement1D)logResult1D[res1Type][i];
                        // myRebars starts null, so the length-to-end map is built on the first
                        // pass; since myReinforcment does not change here, later passes reuse it.
                        if (!ReferenceEquals(myRebars, myReinforcment))
                        {
                            map = CheckValue1DTools.GetLengthToEndMap(myReinforcment, result.AnalysisModel);
                            myRebars = myReinforcment;
                        }

                        // The element's end points come from gridNodeMap, and edgeVector runs from
                        // the begin node to the end node.
                        Point p1 = gridNodeMap[resultElement.Element1D.IdBeginNode];
                        Point p2 = gridNodeMap[resultElement.Element1D.IdEndNode];

                        // prepared edge points for detection pruniku
                        var edgeVector = p2 - p1;
                        var edgeVectorUnitary = edgeVector;
                        edgeVectorUnitary.Normalize();
                        var elementMiddle = p1 + edgeVector / 2;
                        // A unit normal to the bar; offsets along it by the zone depths ZPlus and
                        // ZMinus give the strip around the bar that is searched for wall nodes.
                        var edgeCoverageVector = - edgeVector.Perpendicular();
                        edgeCoverageVector.Normalize();

                        // Rect(p1, p2) is the axis-aligned box of the two end points, and each
                        // Union(point) below grows it to contain that point.
                        Rect rectGeometry = new Rect(p1, p2);

                        IList<AnalysisModel.IEmbedmentZone> embedmentZones = null;

                        // Embedment zones come from this element's bond-limit data when present.
                        var data = result.GetDataBondLimit1D(myReinforcment).FirstOrDefault(it => it.Element1D == resultElement.Element1D);
                        if (data != null)
                        {
                            var resultData = data as DataBondLimitElement1D;
                            embedmentZones = resultData.EmbedmentZones;
                        }
                        else
                        {
                            // Without bond-limit data, a single zone at position 0.5 is assumed,
                            // with depths of plus and minus half of 15 diameters. For example, a
                            // diameter of 0.02 gives halfZone 0.15.
                            double halfZone = myReinforcment.Diameter * 15 / 2;
                            embedmentZones = new List<AnalysisModel.IEmbedmentZone>() { new AnalysisModel.EmbedmentZone(0.5, halfZone, -halfZone) };
                        }

                        // Bundles the element start, its edge vector and its zones for
                        // GetClosestNodes.
                        var element_lambda = new Tuple<Tuple<Point, Vector>, IList<AnalysisModel.IEmbedmentZone>>(Tuple.Create(p1, edgeVector), embedmentZones);

                        // The first zone adds points one elemL behind p1. Each zone then adds
                        // points at its far boundary: the midpoint to the next zone's position, or
                        // the bar end plus elemL for the last zone. All points are offset ZPlus +
                        // elemL and ZMinus − elemL along the normal. For example, zones at 0.25
                        // and 0.75 add points behind p1, at 0.5 of the bar and elemL beyond p2.
                        for (int zoneIndex = 0; zoneIndex < embedmentZones.Count; zoneIndex++)
                        {
                            double zonePosition;
                            if (zoneIndex == 0)
                            {
                                var eye = p1 - edgeVectorUnitary * elemL;
                                var h = eye + edgeCoverageVector * (embedmentZones[zoneIndex].ZPlus + elemL);
                                rectGeometry.Union(h);
                                h = eye + edgeCoverageVector * (embedmentZones[zoneIndex].ZMinus - elemL);
                                rectGeometry.Union(h);
                            }
                            zonePosition = 1;
                            if (zoneIndex < embedmentZones.Count - 1)
                            {
                                zonePosition = (embedmentZones[zoneIndex].Position + embedmentZones[zoneIndex + 1].Position) / 2;
                            }

                            // pokud je posledni, pak zvetsime okoli o element size
                            var point1 = p1 + edgeVector * zonePosition;
                            if (zoneIndex == embedmentZones.Count - 1)
                            {
                                point1 += edgeVectorUnitary * elemL;
                            }
                            var h1 = point1 + edgeCoverageVector * (embedmentZones[zoneIndex].ZPlus + elemL);
                            rectGeometry.Union(h1);
                            h1 = point1 + edgeCoverageVector * (embedmentZones[zoneIndex].ZMinus - elemL);
                            rectGeometry.Union(h1);
                        }

                        int index1X = -1;
                        int index2X = -1;
                        int index1Y = -1;
                        int index2Y = -1;

                        IList<int> fems1 = null;
                        // Both the X and the Y search must succeed, and CrossList combines the two
                        // index ranges into the grid-node keys of fems1. In a WPF Rect, Top is the
                        // smaller Y, so TopLeft.Y to BottomLeft.Y runs from low to high.
                        if (CheckValue1DTools.FindEdgeIndexes(connectedMaps, rectGeometry.TopLeft.X, rectGeometry.TopRight.X, ref index1X, ref index2X) && CheckValue1DTools.FindEdgeIndexes(connectedMapsY, rectGeometry.TopLeft.Y, rectGeometry.BottomLeft.Y, ref index1Y, ref index2Y))
                        {
                            fems1 = CheckValue1DTools.CrossList(connectedMaps, index1X, index2X, connectedMapsY, index1Y, index2Y);
                        }

                        // The indexes are reset before the second search, which fills fems2 from
                        // the poly-vertex lists.
                        index1X = -1;
                        index2X = -1;
                        index1Y = -1;
                        index2Y = -1;

                        IList<int> fems2 = null;
                        if (CheckValue1DTools.FindEdgeIndexes(femElementsX, rectGeometry.TopLeft.X, rectGeometry.TopRight.X, ref index1X, ref index2X) && CheckValue1DTools.FindEdgeIndexes(femElementsY, rectGeometry.TopLeft.Y, rectGeometry.BottomLeft.Y, ref index1Y, ref index2Y))
                        {
                            fems2 = CheckValue1DTools.CrossList(femElementsX, index1X, index2X, femElementsY, index1Y, index2Y);
                        }

                        double sigmaSm = Double.NaN;
                        var posIndex = 0;
                        // When no node is found near the element, the entry gets NaN and is not
                        // added to model2DElements, so it appears in neither tooltip nor chart.
                        if (fems1 == null && fems2 == null)
                        {
                            resultElement.ResultPosition[posIndex].SetValue(0, (float)sigmaSm);
                        }
                        else
                        {
                            // Position 0 of the current entry of each 1D type feeds the check, and
                            // with long-term lists so does the matching long-term position.
                            Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> result1DPosition = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                            Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> result1DLongTermPosition = logResult1DLongTerm != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;
                            foreach (var key in logResult1D.Keys)
                            {
                                result1DPosition.Add(key, logResult1D[key][i].ResultPosition[posIndex]);
                                if (logResult1DLongTerm != null)
                                {
                                    // The long-term lists hold the increments up to the long-term
                                    // one, so clamping gives the long-term state at or before
                                    // this increment.
                                    var index = Math.Min(i, logResult1DLongTerm[key].Count - 1);
                                    result1DLongTermPosition.Add(key, logResult1DLongTerm[key][index].ResultPosition[posIndex]);
                                }
                            }

                            GetPosition(result, resultElement.Element1D.ID, resultElement.ResultPosition[posIndex].Position);

                            Dictionary<DataType, DataElement1D> data1DMap = new Dictionary<DataType, DataElement1D>();
                            // This element's position, applied to each data type's list.
                            int element1DIndex = element1DIndexes[resultElement.Element1D];
                            foreach (var key in logData1D.Keys)
                            {
                                data1DMap.Add(key, logData1D[key][element1DIndex]);
                            }

                            // Returns the wall nodes to evaluate; each tuple holds the vertex ID
                            // (Item1), the 2D element (Item3) and an angle (Item4) used as thetar.
                            // elementMiddle is passed by ref, so the helper may change it.
                            var connerPoints = CheckValue2DTools.GetClosestNodes(femNodeConnerPoints, fems1, fems2, result, gridNodeFemElementMap, gridNodeAttachedFems, gridNodeMap, vertexMap, ermitageResults, ref elementMiddle, modelIndex, element_lambda, elemL);

                            foreach (var node in connerPoints)
                            {
                                var fem2D = node.Item3;

                                IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultsStenaROneFirstNode = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                                IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> resultsStenaROneFirstNodeLongTerm =
                                    logResult2DLongTerm != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;

                                // Locates this 2D element's entry at the 1D entry's increment; the
                                // indexer throws if the element has no result at that increment.
                                int indexOfIncrement = map2DIndex[fem2D][resultElement.Increment];

                                foreach (ResultElement2DReader.ResultType res22DType in logResult2D.Keys)
                                {
                                    // Within that entry, takes the node result whose vertex ID
                                    // matches the node; FirstOrDefault yields null when none
                                    // matches.
                                    resultsStenaROneFirstNode.Add(res22DType, logResult2D[res22DType][indexOfIncrement].ResultNodes.FirstOrDefault(it => it.ElementVertexId == node.Item1));
                                    if (logResult2DLongTerm != null)
                                    {
                                        // Clamps to the long-term increment. For example, with
                                        // long-term increment 5, current increment 7 reads
                                        // increment 5, while current increment 3 reads 3.
                                        int indexOfIncrementLongTerm = map2DIndexLongTerm[fem2D][Math.Min(resultElement.Increment, numberIncrementLongTerm)];
                                        resultsStenaROneFirstNodeLongTerm.Add(res22DType, logResult2DLongTerm[res22DType][indexOfIncrementLongTerm].ResultNodes.FirstOrDefault(it => it.ElementVertexId == node.Item1));
                                    }
                                }

                                // The member part owning the node's element, matched by UniqueId,
                                // or null when none matches.
                                var sivWall = model2D.Member.Parts.OfType<MemberPart2D>().FirstOrDefault(it2 => it2.UniqueId == node.Item3.PartUniqueId);

                                // Variables for the check: first the ones it requests through
                                // ValuesCommon, then fixed entries. The two flags become 1 or 0.
                                Dictionary<string, double> common_lambdaMapOfVariable = new Dictionary<string, double>();
                                foreach (var variable in check.ValuesCommon())
                                {
                                    common_lambdaMapOfVariable.Add(variable, CommonTools.GetCommonValue(result.AnalysisModel, resultElement.Element1D, fem2D, variable));
                                }
                                // This element's entry in the length-to-end map built for the bar.
                                var rx = map[resultElement.Element1D.ID];
                                common_lambdaMapOfVariable.Add("endLength", rx);
                                common_lambdaMapOfVariable.Add("lambda", model2D.AnalysisSetup.CrackSpacingLambda);
                                common_lambdaMapOfVariable.Add("calc_eps_cm", model2D.AnalysisSetup.CrackEpsCm ? 1 : 0);
                                common_lambdaMapOfVariable.Add("calcAlways", model2D.AnalysisSetup.CrackNonAutomaticTensStiff ? 1 : 0);

                                // Corner elements take their angle from cornerElements for both
                                // thetar and thetarlt and add corner = 1; other elements use the
                                // node's angle and add no corner entry.
                                if (cornerElements.ContainsKey(resultElement.Element1D))
                                {
                                    common_lambdaMapOfVariable.Add("thetar", cornerElements[resultElement.Element1D].Item1);
                                    common_lambdaMapOfVariable.Add("thetarlt", cornerElements[resultElement.Element1D].Item1);
                                    common_lambdaMapOfVariable.Add("corner", 1);
                                }
                                else
                                {
                                    common_lambdaMapOfVariable.Add("thetar", node.Item4);
                                    common_lambdaMapOfVariable.Add("thetarlt", node.Item4);
                                }
                                // Long-term arguments are null when no long-term lists exist.
                                var sigmaSmm = check.GetValue(result1DPosition,
                                    resultsStenaROneFirstNode, result1DLongTermPosition,
                                    resultsStenaROneFirstNodeLongTerm,
                                    data1DMap, sivWall, myReinforcment, model2D, calcCase, common_lambdaMapOfVariable);

                                // GetValue's return is kept for the CheckValue type. For W and Sr
                                // it is replaced by the check's stored w or sr value, or by 0 when
                                // that name is missing.
                                if (dRDDrawingSetup.CrackWidthResultType == CrackWidthResultType.W)
                                {
                                    if (!check.Values.TryGetValue("w", out sigmaSmm))
                                        sigmaSmm = 0;
                                }
                                else if (dRDDrawingSetup.CrackWidthResultType == CrackWidthResultType.Sr)
                                {
                                    if (!check.Values.TryGetValue("sr", out sigmaSmm))
                                        sigmaSmm = 0;
                                }

                                // NaN from the check counts as 0, so a node without a value does
                                // not spoil the maximum.
                                if (Double.IsNaN(sigmaSmm))
                                    sigmaSmm = 0;
                                    
                                // sigmaSm starts as NaN, so the first node seeds it and later
                                // nodes keep the maximum. For example, node values 0.12, NaN (made
                                // 0) and 0.18 give 0.18.
                                if (Double.IsNaN(sigmaSm))
                                    sigmaSm = sigmaSmm;
                                else 
                                    sigmaSm = Math.Max(sigmaSmm, sigmaSm);



                                // A corner element is evaluated from the first returned node only.
                                if (cornerElements.ContainsKey(resultElement.Element1D))
                                {
                                    break;
                                }
                            }
                            // The value is stored as a float in slot 0 of position 0 of this
                            // entry, and the tooltip and chart read it back from there.
                            resultElement.ResultPosition[posIndex].SetValue(0, (float)sigmaSm);
                            // The stored entry is the same object as resultElement, taken from the
                            // first type's list.
                            model2DElements.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(myReinforcment, logResult1D[res1Type][i]));
                        }

                    }

                    // converter and valueName match the chosen result type; for any other type
                    // they stay null and empty.
                    if (model2DElements.Count > 0)
                    {
                        System.Windows.Data.IValueConverter converter = null;
                        string valueName = String.Empty;
                        

                        switch (dRDDrawingSetup.CrackWidthResultType)
                        {
                            case CrackWidthResultType.CheckValue:
                                converter = new CI.Common.UnitConverters.CheckValueConverter();
                                valueName = "w/wlim"; break;
                            case CrackWidthResultType.W:
                                converter = new CI.Common.UnitConverters.CrackWidthConverter();
                                valueName = "w"; break;
                            case CrackWidthResultType.Sr:
                                converter = new CI.Common.UnitConverters.PLConverter();
                                valueName = "sr"; break;
                        }
                                

                        if (tooltip)
                        {
                            // Tooltip data uses the first stored entry; its increment indexes
                            // IncrementCoefficients to label the value with its subcase and
                            // coefficient.
                            var flyoutValue = model2DElements[0].Item2.ResultPosition[0].GetValue(0);
                            ResultTooltipData data = new ResultTooltipData(myWsData.HeaderData.DesignCode) { X = x, Z = y,
                                Converter = converter,
                                ValueName = valueName
                            };
                            var increment = result.IncrementCoefficients.ElementAt(model2DElements[0].Item2.Increment);
                            data.Value = new ChartDataValue() { SubCaseType = increment.SubCase, Coefficient = (double)increment.Coefficient, Value = flyoutValue };
                            return data;
                        }
                        else
                        {
                            // The chart lists one value per stored entry in increment order, each
                            // labelled from IncrementCoefficients.
                            ResultChartData data = new ResultChartData(myWsData.HeaderData.DesignCode) { X = x, Z = y, 
                                Converter = converter,
                                ValueName = valueName,
                            };
                            data.Values = new List<ChartDataValue>();
                            // Marks the increment chosen in the drawing setup, computed the same
                            // way as modelIndex in tooltip mode.
                            data.SelectedIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));
                            foreach (var item in model2DElements.OrderBy(it => it.Item2.Increment))
                            {
                                var oneValue = item.Item2.ResultPosition[0].GetValue(0);
                                var increment = result.IncrementCoefficients.ElementAt(item.Item2.Increment);
                                var valueToSeries = new ChartDataValue() { SubCaseType = increment.SubCase, Coefficient = (double)increment.Coefficient, Value = oneValue };
                                data.Values.Add(valueToSeries);
                            }
                            return data;
                        }
                    }
                }
                
            }
            // Reached when no element lies at the point, no crack-width check exists, or no entry
            // got a value.
            return null;
        }
    }
}
