/*
 * Draws strain-type results of a nonlinear 2D analysis into one or more scenes, building a
 * colour-mapped result scene with a legend and, on request, principal-strain arrows. DrawStrain
 * gathers the distinct parts shown by all scenes, optionally keeps only checked parts, pulls
 * per-element results for the given increment and records which scene shows which analysis
 * element. It then branches on the requested value kind: component strains, principal and Eps2Eq
 * strains, Kc/Rfe/Rft ratios, or EpsEq. Each branch picks a value index, caption, converter and
 * palette range, then hands everything to CreateResultScene. Arrow drawing turns node tensors into
 * direction and magnitude pairs at element points and adds a TenzorPresenter2D to each scene, with
 * a length scaled from the scene bounds; any other value kind ends in an exception.
 */
using AnalysisModel;
using CI;
using CI.Common.UnitConverters;
using CI.BasicTypes;
using CI.PresentationStrategy;
using CI.PresentationStrategy.Strategy2D;
using CI.SceneDrw2D;
using CI.ServiceTypes;
using CI.ServicesPresentTypes;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Calculation2D;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter.Converters;
using SyneLin.DRDesignPresenter.View.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI.Math;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Fills each scene with results for the parts it lists and returns the legend scene
        /// through sceneLegend. Results come from the given increment, while arrow scaling always
        /// reads the last increment on load cases. The matrix maps arrow anchor points into scene
        /// space, and paletteType decides whether palette bounds come from ApplyPaletteRange or
        /// stay open.
        /// </summary>
        public static void DrawStrain(IDictionary<Scene2D, HashSet<MemberPart2D>> scenes, TypeValueStrains2D valueStrain,
            TypeLocationResult2D location, bool arrows, IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment,
            bool onlyCheckedParts, PaletteType paletteType, bool useCSA, double csaRadius, double csaMinRatioRadius, out Scene2D sceneLegend)
        {
            // Set first so every early return leaves the legend null, because the out parameter
            // must be assigned on all paths.
            sceneLegend = null;
            if (scenes == null)
            {
                return;
            }

            // A part shown in several scenes appears in several sets. Distinct keeps one copy so
            // its results are fetched and indexed once; otherwise the dictElementIndex.Add calls
            // below would meet the same element id twice and throw.
            var parts = scenes.SelectMany(x => x.Value).Distinct();
            IEnumerable<MemberPart2D> partsToCalculate = parts;
            if (onlyCheckedParts)
            {
                // Materialized so the filter runs once. When the flag is off, partsToCalculate
                // stays the lazy Distinct query and is re-enumerated by every loop and call that
                // receives it.
                partsToCalculate = parts.Where(x => x.IsChecked).ToList();
            }

            // Without a model or a result nothing is drawn, and the legend stays null.
            if (model == null || partsToCalculate == null)
            {
                return;
            }
            if (result == null)
            {
                return;
            }

            var nodes = result.InputData.Vertices;
            var dictNodeToPoint = nodes?.ToDictionary(x => x.Id, x => x.XY);

            var nodesOuput = result.InputData.Vertices;
            // Maps vertex id to 3D coordinates, which getPoint and GetMinMaxCsa use to locate
            // elements. If Vertices is null this dictionary is null as well; a repeated vertex id
            // would make ToDictionary throw.
            var dictNodeOutputToPoint3d = nodesOuput?.ToDictionary(x => x.Id, x => x.XYZ);

            // Shared by all branches: each fills it with the result elements of every part, and
            // the arrow passes of the ratio and EpsEq branches clear it and refill it with plain
            // strain results.
            var results = new List<ResultElement2D>();

            // For each scene, the analysis elements whose results belong to a part that scene
            // shows. CreateResultScene receives it, and the arrow code uses it to send each arrow
            // only to scenes that contain its element.
            var elemsPrez = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();

            // Component and principal strains share this branch; the component kinds return early
            // without arrows.
            if (valueStrain == TypeValueStrains2D.Epsx ||
                valueStrain == TypeValueStrains2D.Epsy ||
                valueStrain == TypeValueStrains2D.Epsxy ||
                valueStrain == TypeValueStrains2D.Eps1 ||
                valueStrain == TypeValueStrains2D.Eps2 ||
                valueStrain == TypeValueStrains2D.Eps2Eq)
            {
                var sc = new StrainConverter();

                // vectors selects averaged per-element arrows, which are used only for Eps1 or
                // Eps2 at the mid layer with arrows on. Any other arrow request here draws one
                // node tensor per element inside the node loop instead; for example, Eps2Eq at
                // MidLayer with arrows gives vectors false.
                bool vectors = arrows && location == TypeLocationResult2D.MidLayer &&
                               (valueStrain == TypeValueStrains2D.Eps1 || valueStrain == TypeValueStrains2D.Eps2);
                // Created only in vector mode, and it receives the same elements as results for
                // the averaged arrow pass.
                var resultElems2 = vectors ? new List<ResultElement2D>() : null;

                ResultElement2DNode vectorNode = default(ResultElement2DNode), vectorScale = default(ResultElement2DNode);

                foreach (var scene in scenes)
                {
                    // Every scene gets an entry even if it ends up empty, so the indexer in the
                    // part loop and the per-scene arrow lists below never miss a key.
                    elemsPrez.Add(scene.Key, new HashSet<IAnalysisElemBase>());
                }

                // Element id to part scale index, passed to the mid-layer and layered GetMinMax
                // routines. Add throws if two parts return the same element id.
                var dictElementIndex = new Dictionary<int, int>();
                // Indexed below by each part, so it must hold an entry for every part in
                // partsToCalculate or the lookup throws.
                var dictPartIndex = partsToCalculate.GetScalesDict();
                foreach (var part in partsToCalculate)
                {
                    var resultElems = result.GetResult(part, increment);
                    // A part with no results at this increment is skipped entirely. It contributes
                    // no index entries, no values and no elements to any scene.
                    if (resultElems == null)
                        continue;
                    var partIndex = dictPartIndex[part];
                    foreach (var resultElem in resultElems)
                    {
                        dictElementIndex.Add(resultElem.Element2D.Id, partIndex);
                    }
                    results.AddRange(resultElems);

                    if (vectors)
                    {
                        resultElems2.AddRange(resultElems.Select(x => x));
                    }

                    // Lazy query, evaluated again for each element. It yields every scene whose
                    // part set contains this part, so an element shown in two scenes is registered
                    // in both.
                    var partsForScene = scenes.Where(x => x.Value.Contains(part));
                    foreach (var resultElem in resultElems)
                    {
                        foreach (var scene in partsForScene)
                        {
                            elemsPrez[scene.Key].Add(resultElem.Element2D);
                        }
                    }
                }

                if (valueStrain == TypeValueStrains2D.Epsx ||
                    valueStrain == TypeValueStrains2D.Epsy ||
                    valueStrain == TypeValueStrains2D.Epsxy)
                {
                    // Runs the location-specific GetMinMax routine on the collected results.
                    // FromTopToBottom calls none here and leaves vectorNode and vectorScale at
                    // their defaults.
                    switch (location)
                    {
                        case TypeLocationResult2D.MidLayer:
                            results.GetMinMaxMidLayer(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.BottomLayer:
                            results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side1:
                            results.GetMinMaxSide1(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side1Layers:
                            results.GetMinMaxSide1Layers(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side2:
                            results.GetMinMaxSide2(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side2Layers:
                            results.GetMinMaxSide2Layers(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.FromTopToBottom:
                            break;
                    }

                    // The numeric value type for CreateResultScene and the caption are chosen
                    // together: 5, 6 and 7 for Epsx, Epsy and Epsxy.
                    var valueType = 0;
                    string valueTypeText = "";
                    switch (valueStrain)
                    {
                        case TypeValueStrains2D.Epsx:
                            valueType = 5;
                            valueTypeText = GraphicModel2DStrings.Epsx;
                            break;
                        case TypeValueStrains2D.Epsy:
                            valueType = 6;
                            valueTypeText = GraphicModel2DStrings.Epsy;
                            break;
                        case TypeValueStrains2D.Epsxy:
                            valueType = 7;
                            valueTypeText = GraphicModel2DStrings.Epsxy;
                            break;
                    }

                    // Start unbounded; ApplyPaletteRange then supplies both bounds through its out
                    // parameters.
                    double minValue = double.NegativeInfinity;
                    double maxValue = double.PositiveInfinity;

                    ApplyPaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate, out maxValue, out minValue);

                    // The legend title is the ResultsPalette format filled with the text the
                    // strain converter produces for 1.0. The limit pair is unbounded and both
                    // flags are false; the method returns right after building the scene, so
                    // component strains never get arrows.
                    CreateResultScene(results, result, valueType, valueTypeText,
                        string.Format(GraphicModel2DStrings.ResultsPalette, sc.Convert((object)1.0, typeof(string), "", null)),
                        sc, elemsPrez, matrix, maxValue, minValue, double.NegativeInfinity, double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);
                    return;
                }

                {
                    // Principal strains: Eps1 uses value type 0, while Eps2 and Eps2Eq share value
                    // type 1 and differ only in caption.
                    int valueType = 0;
                    string valueTypeText = "";
                    switch (valueStrain)
                    {
                        case TypeValueStrains2D.Eps1:
                            valueType = 0;
                            valueTypeText = GraphicModel2DStrings.Eps1;
                            break;
                        case TypeValueStrains2D.Eps2:
                            valueType = 1;
                            valueTypeText = GraphicModel2DStrings.Eps2;
                            break;
                        case TypeValueStrains2D.Eps2Eq:
                            valueType = 1;
                            valueTypeText = GraphicModel2DStrings.Eps2Eq;
                            break;
                    }

                    // Arrow list per scene. One spot object is added to several lists when its
                    // element is shown in more than one scene.
                    var elemsToDraw = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (var scene in elemsPrez)
                    {
                        elemsToDraw.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Every arrow from all scenes, used only to find the largest arrow magnitude
                    // when the palette leaves maxValue unbounded.
                    var elDraw = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    // Nodes already processed. A node reached again through another result element
                    // is skipped, so its slots are rewritten once and it yields no second arrow.
                    var elemlMap = new HashSet<ResultElement2DNode>();
                    foreach (var resultElem in results)
                    {
                        // added stays true until the element's first arrow is emitted, so
                        // single-node arrow mode draws at most one arrow per element. If every
                        // node of an element was seen earlier, that element gets no arrow.
                        bool added = true;
                        MainValues tenzor = null;

                        foreach (var node in resultElem.ResultElement2DNodes)
                        {
                            if (!elemlMap.Contains(node))
                            {
                                int t = node.GetColumn();
                                // Principal values are built from node slots 5, 6 and 7.
                                tenzor = new MainValues(node[5], node[6], node[7]);

                                // Single-node arrow mode: arrows are requested but not averaged,
                                // e.g. Eps2Eq or a location other than MidLayer. The arrow uses
                                // the Eps1 direction for value type 0 and the Eps2 direction
                                // otherwise, with the absolute strain as its length.
                                if (!vectors && arrows && added)
                                {
                                    var dir = valueType == 0 ? tenzor.Eps1Dir : tenzor.Eps2Dir;
                                    double value = valueType == 0 ? Math.Abs(tenzor.Eps1) : Math.Abs(tenzor.Eps2);
                                    // The anchor point comes from the element and the 3D vertex
                                    // map, and is mapped into scene space unless the matrix is the
                                    // identity.
                                    var pt = getPoint(resultElem.Element2D, result.InputData.Elements, dictNodeOutputToPoint3d);
                                    if (!matrix.IsIdentity)
                                    {
                                        pt = matrix.Transform(pt);
                                    }

                                    var tenzorData = new List<TenzorData>();
                                    tenzorData.Add(new TenzorData(dir, value));
                                    var spot = new KeyValuePair<Point, IList<TenzorData>>(pt, tenzorData);
                                    elDraw.Add(spot);

                                    added = false;
                                    foreach (var scene in elemsPrez)
                                    {
                                        if (scene.Value.Contains(resultElem.Element2D))
                                        {
                                            elemsToDraw[scene.Key].Add(spot);
                                        }
                                    }
                                }

                                // Writes the principal strains into node slots 0 and 1, in the
                                // same order as value type 0 for Eps1 and 1 for Eps2 chosen above.
                                // This happens for every unseen node whether or not an arrow was
                                // drawn, and before CreateResultScene receives results.
                                node[0] = tenzor.Eps1;
                                node[1] = tenzor.Eps2;
                                elemlMap.Add(node);
                            }
                        }
                    }

                    // Runs the location routine again, now that slots 0 and 1 hold principal
                    // values.
                    switch (location)
                    {
                        case TypeLocationResult2D.MidLayer:
                            results.GetMinMaxMidLayer(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.BottomLayer:
                            results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side1:
                            results.GetMinMaxSide1(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side1Layers:
                            results.GetMinMaxSide1Layers(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side2:
                            results.GetMinMaxSide2(out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.Side2Layers:
                            results.GetMinMaxSide2Layers(dictElementIndex, out vectorNode, out vectorScale);
                            break;
                        case TypeLocationResult2D.FromTopToBottom:
                            break;
                    }

                    // Unbounded until ApplyPaletteRange supplies the range. If maxValue is still
                    // negative infinity at arrow scaling, the largest arrow length is used in its
                    // place.
                    double maxValue = double.NegativeInfinity;
                    double minValue = double.PositiveInfinity;

                    ApplyPaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate, out minValue, out maxValue);

                    CreateResultScene(results, result, valueType, valueTypeText,
                        string.Format(GraphicModel2DStrings.ResultsPalette, sc.Convert((object)1.0, typeof(string), "", null)),
                        sc, elemsPrez, matrix, minValue, maxValue, double.NegativeInfinity, double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);

                    if (arrows)
                    {
                        if (vectors)
                        {
                            // Averaged arrow pass for Eps1 or Eps2 at the mid layer, covering
                            // every element gathered into resultElems2.
                            resultElems2.GetMinMaxBottomLayer(out vectorNode, out vectorScale);
                            foreach (var resultElem in resultElems2)
                            {
                                // Elements without nodes are skipped because the average below
                                // divides by the node count.
                                var e = resultElem.ResultElement2DNodes.FirstOrDefault();

                                if (e != null)
                                {
                                    // The tensor starts at zero and sums, per node, the value
                                    // for_paint_eps3_and_rotation returns for slots 5 to 7. The
                                    // sum is then scaled by one over the node count, so four nodes
                                    // give a factor of 0.25.
                                    var tenzor = new MainValues(0f, 0f, 0.0);

                                    foreach (var node in resultElem.ResultElement2DNodes)
                                    {
                                        tenzor.Add(for_paint_eps3_and_rotation(node[5], node[6], node[7]));
                                    }

                                    tenzor.Multiply(1f / resultElem.ResultElement2DNodes.Count);

                                    var p = e.GetColumn();
                                    // The arrow direction and length come from Eps1 for value type
                                    // 0 and from Eps2 otherwise, using the absolute strain so that
                                    // compression and tension both give a positive length.
                                    var dir = valueType == 0 ? tenzor.Eps1Dir : tenzor.Eps2Dir;
                                    double value = valueType == 0 ? Math.Abs(tenzor.Eps1) : Math.Abs(tenzor.Eps2);

                                    var point = getPoint(resultElem.Element2D, result.InputData.Elements, dictNodeOutputToPoint3d);
                                    if (!matrix.IsIdentity)
                                    {
                                        point = matrix.Transform(point);
                                    }

                                    var tenzorData = new List<TenzorData>();
                                    tenzorData.Add(new TenzorData(dir, value));
                                    var spot = new KeyValuePair<Point, IList<TenzorData>>(point, tenzorData);
                                    elDraw.Add(spot);

                                    foreach (var scene in elemsPrez)
                                    {
                                        if (scene.Value.Contains(resultElem.Element2D))
                                        {
                                            elemsToDraw[scene.Key].Add(spot);
                                        }
                                    }
                                }
                            }
                        }

                        // Base arrow length is 5% of the larger side of each scene's bounds,
                        // taking the largest over all scenes. A 200 by 100 scene gives 10, and
                        // adding a 400 by 50 scene raises it to 20.
                        double maxValueGab = 0;

                        foreach (var scene in elemsPrez)
                        {
                            var rect = scene.Key.BoundRectangle();
                            maxValueGab = Math.Max(maxValueGab, Math.Max(rect.Width, rect.Height) * 0.05);
                        }

                        // Reference values are read as Downer for BottomLayer and as Upper for
                        // every other location.
                        var elemsMinMax = location == TypeLocationResult2D.BottomLayer
                            ? Element2DValueType.Downer
                            : Element2DValueType.Upper;

                        // Default reference for arrow scaling: min/max of Eps1 for Eps1 and of
                        // Eps2 otherwise, read at increment GetMaxIncrementOnLoadCases() minus one
                        // rather than the displayed increment.
                        var minMax = result.GetMinMaxResult(valueStrain == TypeValueStrains2D.Eps1 ? Element2DValue.Eps1 : Element2DValue.Eps2,
                            elemsMinMax, partsToCalculate, result.GetMaxIncrementOnLoadCases() - 1);

                        // Global palette: the reference becomes the global min/max of the
                        // displayed value. Entries flagged IsMaximum and IsMinimum also override
                        // the palette bounds passed to the arrow presenter.
                        if (paletteType == PaletteType.Global)
                        {
                            minMax = result.GetGlobalMinMaxResult(valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate);
                            if (minMax.Any(x => x.IsMaximum))
                            {
                                maxValue = minMax.First(x => x.IsMaximum).Value;
                            }

                            if (minMax.Any(x => x.IsMinimum))
                            {
                                minValue = minMax.First(x => x.IsMinimum).Value;
                            }
                        }
                        else if (paletteType == PaletteType.CaseGlobal)
                        {
                            // CaseGlobal palette: same override, but reading the displayed value
                            // kind and location at the last increment on load cases.
                            minMax = result.GetMinMaxResult(valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate,
                                result.GetMaxIncrementOnLoadCases() - 1);
                            if (minMax.Any(x => x.IsMaximum))
                            {
                                maxValue = minMax.First(x => x.IsMaximum).Value;
                            }

                            if (minMax.Any(x => x.IsMinimum))
                            {
                                minValue = minMax.First(x => x.IsMinimum).Value;
                            }
                        }

                        // max2 is the largest Value in the reference set. Arrow length is scaled
                        // by maxValue over max2: a base of 10 with maxValue 0.002 and max2 0.004
                        // becomes 5. An empty reference, no arrows, or max2 within 1e-9 of zero
                        // leaves the base length unchanged.
                        if (minMax.Any())
                        {
                            var max2 = minMax.Max(x => x.Value);

                            if (elDraw.Count > 0)
                            {
                                if (!max2.IsZero(1e-09))
                                {
                                    // An unbounded palette maximum falls back to the largest
                                    // magnitude among all drawn arrows.
                                    if (double.IsNegativeInfinity(maxValue))
                                    {
                                        maxValue = elDraw.Max(x => x.Value.Max(z => z.Value));
                                    }

                                    maxValueGab *= maxValue / max2;
                                }
                            }
                        }

                        foreach (var sceneElems in elemsToDraw)
                        {
                            // One presenter per scene holds that scene's arrows, coloured over
                            // minValue to maxValue with the Average palette, and is added to the
                            // scene after the result scene was built.
                            var tenzor = new TenzorPresenter2D(sceneElems.Value, maxValueGab,
                                1.0,
                                TenzorPallete.Average,
                                minValue, maxValue, -0.0004, 1.0);
                            sceneElems.Key.Add(tenzor);
                        }
                    }

                    return;
                }
            }

            // Ratio results: values come from GetResultRatio and are formatted by KcConverter for
            // Kc and by RatioConverter for Rfe and Rft.
            if (valueStrain == TypeValueStrains2D.Kc || valueStrain == TypeValueStrains2D.Rfe || valueStrain == TypeValueStrains2D.Rft)
            {
                IValueConverter converter = new RatioConverter();
                if (valueStrain == TypeValueStrains2D.Kc)
                {
                    converter = new KcConverter();
                }

                foreach (var scene in scenes)
                {
                    elemsPrez.Add(scene.Key, new HashSet<IAnalysisElemBase>());
                }

                var dictElementIndex = new Dictionary<int, int>();
                var dictPartIndex = partsToCalculate.GetScalesDict();
                foreach (var part in partsToCalculate)
                {
                    var resultElems = result.GetResultRatio(part, increment);
                    if (resultElems == null)
                        continue;
                    var partIndex = dictPartIndex[part];
                    foreach (var resultElem in resultElems)
                    {
                        dictElementIndex.Add(resultElem.Element2D.Id, partIndex);
                    }
                    results.AddRange(resultElems);

                    var partsForScene = scenes.Where(x => x.Value.Contains(part));
                    foreach (var resultElem in resultElems)
                    {
                        foreach (var scene in partsForScene)
                        {
                            elemsPrez[scene.Key].Add(resultElem.Element2D);
                        }
                    }
                }

                var valueTypeText = string.Empty;
                var valueType = 0;
                double minLimit = double.NegativeInfinity;
                double maxLimit = double.PositiveInfinity;
                switch (valueStrain)
                {
                    case TypeValueStrains2D.Kc:
                        valueTypeText = GraphicModel2DStrings.Kc;
                        valueType = 0;
                        // The Kc location is rewritten before any location is used. Without
                        // SwapKcLayers, every location becomes Side2Layers. With it, Side1 and
                        // Side2 and their layered forms swap with each other, and other locations
                        // stay. For example, swap on with Side1Layers gives Side2Layers; swap off
                        // with MidLayer also gives Side2Layers.
                        if (!DRPresenterSettings.SwapKcLayers)
                        {
                            location = TypeLocationResult2D.Side2Layers;
                        }
                        else if (location == TypeLocationResult2D.Side1Layers)
                        {
                            location = TypeLocationResult2D.Side2Layers;
                        }
                        else if (location == TypeLocationResult2D.Side2Layers)
                        {
                            location = TypeLocationResult2D.Side1Layers;
                        }
                        else if (location == TypeLocationResult2D.Side1)
                        {
                            location = TypeLocationResult2D.Side2;
                        }
                        else if (location == TypeLocationResult2D.Side2)
                        {
                            location = TypeLocationResult2D.Side1;
                        }
                        break;
                    case TypeValueStrains2D.Rfe:
                        valueTypeText = GraphicModel2DStrings.Rfe;
                        valueType = 2;
                        // Rfe and Rft carry limits of 0 and 10, passed to CreateResultScene as
                        // minLimit and maxLimit; Kc keeps unbounded limits.
                        minLimit = 0.0;
                        maxLimit = 10.0;
                        break;
                    case TypeValueStrains2D.Rft:
                        valueTypeText = GraphicModel2DStrings.Rft;
                        valueType = 3;
                        minLimit = 0.0;
                        maxLimit = 10.0;
                        break;
                }

                ResultElement2DNode vectorNode = default(ResultElement2DNode), vectorScale = default(ResultElement2DNode);

                // Runs on the possibly rewritten location, so for Kc it follows the swap above.
                switch (location)
                {
                    case TypeLocationResult2D.MidLayer:
                        results.GetMinMaxMidLayer(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.BottomLayer:
                        results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side1:
                        results.GetMinMaxSide1(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side1Layers:
                        results.GetMinMaxSide1Layers(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side2:
                        results.GetMinMaxSide2(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side2Layers:
                        results.GetMinMaxSide2Layers(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.FromTopToBottom:
                        // FromTopToBottom gathers plain strain results through GetResult, not the
                        // ratio results. It passes them with the element data, vertex coordinates
                        // and both radii to GetMinMaxCsa, which is the only place csaRadius and
                        // csaMinRatioRadius are used.
                        var resultElems2 = new List<ResultElement2D>();
                        foreach (var part in partsToCalculate)
                        {
                            var resultElems = result.GetResult(part, increment);
                            if (resultElems != null)
                            {
                                resultElems2.AddRange(resultElems.Select(x => x));
                            }
                        }

                        results.GetMinMaxCsa(resultElems2, result.InputData.Elements, dictNodeOutputToPoint3d,
                            csaRadius, csaMinRatioRadius, out vectorNode, out vectorScale);
                        break;
                }

                double maxValue = double.NegativeInfinity;
                double minValue = double.PositiveInfinity;

                // Kc has a fixed palette from 0 to 1. Rfe and Rft call ApplyPaletteRange only for
                // Global or CaseGlobal and otherwise pass the unbounded infinities.
                if (valueStrain == TypeValueStrains2D.Kc)
                {
                    maxValue = 1.0;
                    minValue = 0.0;
                }
                else if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal)
                {
                    ApplyPaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate, out minValue, out maxValue);
                }

                // The first flag is true for every ratio result, and the second is true only for
                // Kc.
                CreateResultScene(results, result, valueType, valueTypeText,
                    string.Format(GraphicModel2DStrings.ResultsPalette, converter.Convert((object)1.0, typeof(string), "", null)),
                    converter, elemsPrez, matrix, minValue, maxValue, minLimit, maxLimit, true, valueStrain == TypeValueStrains2D.Kc, 0, out sceneLegend, null, -1);

                if (arrows)
                {
                    var elemsToDraw = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (var scene in elemsPrez)
                    {
                        elemsToDraw.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Arrows show principal strains, not ratios, so results is emptied and
                    // refilled with GetResult strain data. Re-adding elements to elemsPrez does
                    // not duplicate entries, because each value is a set.
                    results.Clear();
                    foreach (var part in partsToCalculate)
                    {
                        var resultElems = result.GetResult(part, increment);
                        if (resultElems == null)
                            continue;
                        results.AddRange(resultElems);

                        var partsForScene = scenes.Where(x => x.Value.Contains(part));
                        foreach (var resultElem in resultElems)
                        {
                            foreach (var scene in partsForScene)
                            {
                                elemsPrez[scene.Key].Add(resultElem.Element2D);
                            }
                        }
                    }

                    // Runs on the refilled strain results before the arrows are built.
                    results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);

                    var elDraw = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    foreach (var resultElem in results)
                    {
                        // Elements without nodes are skipped because the average below divides by
                        // the node count.
                        var e = resultElem.ResultElement2DNodes.FirstOrDefault();

                        if (e != null)
                        {
                            var tenzor = new MainValues(0f, 0f, 0.0);

                            foreach (var node in resultElem.ResultElement2DNodes)
                            {
                                // Unlike the averaged pass of the principal branch, the raw
                                // MainValues of slots 5 to 7 are summed here, without
                                // for_paint_eps3_and_rotation.
                                tenzor.Add(new MainValues(node[5], node[6], node[7]));
                            }

                            tenzor.Multiply(1f / resultElem.ResultElement2DNodes.Count);

                            e.GetColumn();

                            var point = getPoint(resultElem.Element2D, result.InputData.Elements, dictNodeOutputToPoint3d);
                            if (!matrix.IsIdentity)
                            {
                                point = matrix.Transform(point);
                            }

                            // Each spot carries two arrows, in the Eps1 and Eps2 directions with
                            // absolute magnitudes, so both principal strains are drawn at every
                            // element.
                            var tenzorData = new List<TenzorData>();
                            tenzorData.Add(new TenzorData(tenzor.Eps1Dir, (double)Math.Abs(tenzor.Eps1)));
                            tenzorData.Add(new TenzorData(tenzor.Eps2Dir, (double)Math.Abs(tenzor.Eps2)));
                            var spot = new KeyValuePair<Point, IList<TenzorData>>(point, tenzorData);
                            elDraw.Add(spot);

                            foreach (var scene in elemsPrez)
                            {
                                if (scene.Value.Contains(resultElem.Element2D))
                                {
                                    elemsToDraw[scene.Key].Add(spot);
                                }
                            }
                        }
                    }

                    // Base length is 5% of the larger side of the biggest scene bounds, as in the
                    // principal branch.
                    double maxValueGab = 0;

                    foreach (var scene in elemsPrez)
                    {
                        var rect = scene.Key.BoundRectangle();
                        maxValueGab = Math.Max(maxValueGab, Math.Max(rect.Width, rect.Height) * 0.05);
                    }

                    var elemsMinMax = location == TypeLocationResult2D.BottomLayer
                        ? Element2DValueType.Downer
                        : Element2DValueType.Upper;

                    // The reference is the larger of the Eps1 and Eps2 maxima at the last
                    // increment on load cases. max2 stays 0 when both sets are empty, which leaves
                    // the base length unscaled.
                    var minMax1 = result.GetMinMaxResult(Element2DValue.Eps1, elemsMinMax, partsToCalculate,
                        result.GetMaxIncrementOnLoadCases() - 1);
                    var minMax2 = result.GetMinMaxResult(Element2DValue.Eps2, elemsMinMax, partsToCalculate,
                        result.GetMaxIncrementOnLoadCases() - 1);
                    var max2 = 0.0;

                    if (minMax1.Any())
                    {
                        max2 = minMax1.Max(x => x.Value);
                    }

                    if (minMax2.Any())
                    {
                        max2 = Math.Max(max2, minMax2.Max(x => x.Value));
                    }

                    if (elDraw.Count > 0)
                    {
                        if (!max2.IsZero(1e-09))
                        {
                            // For Kc, maxValue is already 1, so the length becomes base over max2.
                            // For Rfe or Rft with a local palette, maxValue is still negative
                            // infinity and the largest arrow magnitude stands in.
                            if (double.IsNegativeInfinity(maxValue))
                            {
                                maxValue = elDraw.Max(x => x.Value.Max(z => z.Value));
                            }

                            maxValueGab *= maxValue / max2;
                        }
                    }

                    foreach (var sceneElems in elemsToDraw)
                    {
                        var tenzor = new TenzorPresenter2D(sceneElems.Value, maxValueGab,
                            1.0,
                            TenzorPallete.Average,
                            minValue, maxValue, -0.0004, 1.0);
                        sceneElems.Key.Add(tenzor);
                    }
                }

                return;
            }

            // Equivalent strain: values come from GetEquivalentResult and are shown with the
            // strain converter.
            if (valueStrain == TypeValueStrains2D.EpsEq)
            {
                foreach (var scene in scenes)
                {
                    elemsPrez.Add(scene.Key, new HashSet<IAnalysisElemBase>());
                }

                var dictElementIndex = new Dictionary<int, int>();
                var dictPartIndex = partsToCalculate.GetScalesDict();
                foreach (var part in partsToCalculate)
                {
                    // Parts with no equivalent result at this increment are skipped and add
                    // nothing to the index or the scenes.
                    var resultElems = result.GetEquivalentResult(part, increment);
                    if (resultElems == null)
                        continue;
                    var partIndex = dictPartIndex[part];
                    foreach (var resultElem in resultElems)
                    {
                        dictElementIndex.Add(resultElem.Element2D.Id, partIndex);
                    }
                    results.AddRange(resultElems);

                    var partsForScene = scenes.Where(x => x.Value.Contains(part));
                    foreach (var resultElem in resultElems)
                    {
                        foreach (var scene in partsForScene)
                        {
                            elemsPrez[scene.Key].Add(resultElem.Element2D);
                        }
                    }
                }

                var valueTypeText = string.Empty;
                var valueType = 0;
                double minLimit = double.NegativeInfinity;
                double maxLimit = double.PositiveInfinity;
                // EpsEq always uses value type 0 and its own caption, with no limits.
                valueTypeText = GraphicModel2DStrings.EpsEq;
                valueType = 0;

                IValueConverter sc = new StrainConverter();

                ResultElement2DNode vectorNode = default(ResultElement2DNode), vectorScale = default(ResultElement2DNode);

                switch (location)
                {
                    case TypeLocationResult2D.MidLayer:
                        results.GetMinMaxMidLayer(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.BottomLayer:
                        results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side1:
                        results.GetMinMaxSide1(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side1Layers:
                        results.GetMinMaxSide1Layers(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side2:
                        results.GetMinMaxSide2(out vectorNode, out vectorScale);
                        break;
                    case TypeLocationResult2D.Side2Layers:
                        results.GetMinMaxSide2Layers(dictElementIndex, out vectorNode, out vectorScale);
                        break;
                    // As in the ratio branch, FromTopToBottom reads plain strain results and the
                    // CSA radii for GetMinMaxCsa.
                    case TypeLocationResult2D.FromTopToBottom:
                        var resultElems2 = new List<ResultElement2D>();
                        foreach (var part in partsToCalculate)
                        {
                            var resultElems = result.GetResult(part, increment);
                            if (resultElems != null)
                            {
                                resultElems2.AddRange(resultElems.Select(x => x));
                            }
                        }

                        results.GetMinMaxCsa(resultElems2, result.InputData.Elements, dictNodeOutputToPoint3d,
                            csaRadius, csaMinRatioRadius, out vectorNode, out vectorScale);
                        break;
                }

                double maxValue = double.NegativeInfinity;
                double minValue = double.PositiveInfinity;

                // Only Global and CaseGlobal palettes get a range; otherwise both bounds stay
                // unbounded.
                if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal)
                {
                    ApplyPaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), partsToCalculate, out minValue, out maxValue);
                }

                // The strain converter formats the legend; both flags are false and the limits are
                // open.
                CreateResultScene(results, result, valueType, valueTypeText,
                    string.Format(GraphicModel2DStrings.ResultsPalette, sc.Convert((object)1.0, typeof(string), "", null)),
                    sc, elemsPrez, matrix, minValue, maxValue, minLimit, maxLimit, false, false, 0, out sceneLegend, null, -1);

                if (arrows)
                {
                    var elemsToDraw = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (var scene in elemsPrez)
                    {
                        elemsToDraw.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Arrow pass identical to the ratio branch. Results are reloaded as strain
                    // data and each element gets averaged Eps1 and Eps2 arrows.
                    results.Clear();
                    foreach (var part in partsToCalculate)
                    {
                        var resultElems = result.GetResult(part, increment);
                        if (resultElems == null)
                            continue;
                        results.AddRange(resultElems);

                        var partsForScene = scenes.Where(x => x.Value.Contains(part));
                        foreach (var resultElem in resultElems)
                        {
                            foreach (var scene in partsForScene)
                            {
                                elemsPrez[scene.Key].Add(resultElem.Element2D);
                            }
                        }
                    }

                    results.GetMinMaxBottomLayer(out vectorNode, out vectorScale);

                    var elDraw = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    foreach (var resultElem in results)
                    {
                        // Elements without nodes are skipped because the average divides by the
                        // node count.
                        var e = resultElem.ResultElement2DNodes.FirstOrDefault();

                        if (e != null)
                        {
                            var tenzor = new MainValues(0f, 0f, 0.0);

                            foreach (var node in resultElem.ResultElement2DNodes)
                            {
                                tenzor.Add(new MainValues(node[5], node[6], node[7]));
                            }

                            tenzor.Multiply(1f / resultElem.ResultElement2DNodes.Count);

                            var p = e.GetColumn();

                            var point = getPoint(resultElem.Element2D, result.InputData.Elements, dictNodeOutputToPoint3d);
                            if (!matrix.IsIdentity)
                            {
                                point = matrix.Transform(point);
                            }

                            var tenzorData = new List<TenzorData>();
                            tenzorData.Add(new TenzorData(tenzor.Eps1Dir, (double)Math.Abs(tenzor.Eps1)));
                            tenzorData.Add(new TenzorData(tenzor.Eps2Dir, (double)Math.Abs(tenzor.Eps2)));
                            var spot = new KeyValuePair<Point, IList<TenzorData>>(point, tenzorData);
                            elDraw.Add(spot);

                            foreach (var scene in elemsPrez)
                            {
                                if (scene.Value.Contains(resultElem.Element2D))
                                {
                                    elemsToDraw[scene.Key].Add(spot);
                                }
                            }
                        }
                    }

                    // Base length is 5% of the larger side of the biggest scene bounds.
                    double maxValueGab = 0;

                    foreach (var scene in elemsPrez)
                    {
                        var rect = scene.Key.BoundRectangle();
                        maxValueGab = Math.Max(maxValueGab, Math.Max(rect.Width, rect.Height) * 0.05);
                    }

                    var elemsMinMax = location == TypeLocationResult2D.BottomLayer
                        ? Element2DValueType.Downer
                        : Element2DValueType.Upper;

                    // Reference for scaling is the larger of the Eps1 and Eps2 maxima at the last
                    // increment on load cases; max2 stays 0 if both are empty.
                    var minMax1 = result.GetMinMaxResult(Element2DValue.Eps1, elemsMinMax, partsToCalculate,
                        result.GetMaxIncrementOnLoadCases() - 1);
                    var minMax2 = result.GetMinMaxResult(Element2DValue.Eps2, elemsMinMax, partsToCalculate,
                        result.GetMaxIncrementOnLoadCases() - 1);
                    var max2 = 0.0;

                    if (minMax1.Any())
                    {
                        max2 = minMax1.Max(x => x.Value);
                    }

                    if (minMax2.Any())
                    {
                        max2 = Math.Max(max2, minMax2.Max(x => x.Value));
                    }

                    // Same scaling as the ratio branch, with both conditions joined: no arrows or
                    // max2 near zero keeps the base length.
                    if (elDraw.Count > 0 && !max2.IsZero(1e-09))
                    {
                        if (double.IsNegativeInfinity(maxValue))
                        {
                            maxValue = elDraw.Max(x => x.Value.Max(z => z.Value));
                        }

                        maxValueGab *= maxValue / max2;
                    }

                    foreach (var sceneElems in elemsToDraw)
                    {
                        var tenzor = new TenzorPresenter2D(sceneElems.Value, maxValueGab,
                            1.0,
                            TenzorPallete.Average,
                            minValue, maxValue, -0.0004, 1.0);
                        sceneElems.Key.Add(tenzor);
                    }
                }

                return;
            }

            // Reached for any value kind that none of the branches above handles; the exception
            // carries no message.
            throw new Exception();
        }
    }
}
