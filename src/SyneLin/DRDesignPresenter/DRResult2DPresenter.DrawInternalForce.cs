/*
 * Draws membrane internal forces (Nx, Ny, Nxy or the principal forces N1, N2) of the chosen 2D
 * member parts into a scene, with an optional legend scene and optional direction arrows. Result
 * elements are gathered per part for one increment, and their element ids are mapped to part
 * indices. A min/max search fitting the location mode runs over them, and CreateResultScene then
 * colours the elements. For N1 and N2, each node's values are first replaced in place by principal
 * values, so this must happen before CreateResultScene reads them. Arrow tensors are collected
 * from the elements or from pre-transform clones and handed to the scene's tensor presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

using SyneLin.WsLibCssService;

using CI.Common;
using CI.ServicesPresentTypes;
using CI.Math;

using CI.PresentationStrategy;
using CI.ServiceTypes;
using CI.SceneDrw2D;
using CI.ResultsStorage;
using CI.GraphicModel;
using CI.PresentationStrategy.Dr2DModelPresent;
using CI.DataModel.Infrastructure;
using CI.BasicTypes;
using CI.Common.UnitConverters;

using GALVENO.UI.Presentation2D.Scene;
using GALVENO.UI.Instruments.Legend;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using CI.Geometry2D;
using CI.Geometry3D;
using AnalysisModel;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        public static void DrawInternalForce(Scene2D scene, TypeValueInternalForces2D valueForce, TypeLocationResult2D location, bool arrows, IDRModel2D model, IDRDResultNonLinear result, 
            IList<MemberPart2D> parts, Matrix matrix, int increment, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // The legend is set to null first, so every early return below leaves the out
            // parameter null.
            sceneLegend = null;
            if (scene == null)
                return;
            var allParts = parts;
            if (onlyCheckedParts)
            {
                // Only the part list is filtered; the part index map below is still built from the
                // full list, so indices do not shift when parts are unchecked.
                allParts = parts.Where(part => part.IsChecked).ToList();
            }

            if (model == null || allParts == null) return;
            if (result == null) return;

            // Vertices are keyed by id for Point_to_Cote; if GetVertex returns null, the
            // dictionary is null, and a duplicate id makes ToDictionary throw.
            var vertexes = result.AnalysisModel.GetVertex()?.ToDictionary(v => v.Id, v => (IPoint3D)new Point3D(v.X, v.Y, v.Z));
            var resultElements = new List<ResultElement2D>();
            // Maps each target scene to the set of analysis elements to draw in it; only the main
            // scene is ever added.
            var allLines = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();

			#region Récupérer les résultats à traiter
			if(valueForce == TypeValueInternalForces2D.Nx || valueForce == TypeValueInternalForces2D.Ny || valueForce == TypeValueInternalForces2D.Nxy || valueForce == TypeValueInternalForces2D.N1 || valueForce == TypeValueInternalForces2D.N2)
            {
                var forceConverter = new ForceConverter();
                // Per-node arrows are used only for principal forces shown in nodes. For example,
                // arrows on, InNode and N2 gives true, while InElement with N2 gives false and
                // leaves arrow placement to the node loop below.
                var increment_arrows = arrows && location == TypeLocationResult2D.InNode && (valueForce == TypeValueInternalForces2D.N1 || valueForce == TypeValueInternalForces2D.N2);
                var increments = increment_arrows ? new List<ResultElement2D>() : null;

                allLines.Add(scene, new HashSet<IAnalysisElemBase>());
                // Maps result element id to part index; an element returned by several parts keeps
                // the index of the last one processed.
                var _dictionnary = new Dictionary<int, int>();
                var mapPartIdToIdxResultPart = parts.GetDictPartWithIndexMesh();

                foreach (var part in allParts)
                {
                    var resultElementsTemp = result.GetSectionPart(part, increment);
                    if (resultElementsTemp == null) continue;
                    
                    int index_resultPart = mapPartIdToIdxResultPart[part];							//indice de la part en chiffre et non en nom

                    foreach (var resultElementTemp in resultElementsTemp)
                        _dictionnary[resultElementTemp.Element.Id] = index_resultPart;

                    resultElements.AddRange(resultElementsTemp);

                    if (increment_arrows)
                        increments.AddRange(resultElementsTemp.Select((ResultElement2D re) => re.Clone()));
                    foreach (var resultElementTemp in resultElementsTemp)
                        allLines[scene].Add(resultElementTemp.Element);
                }

                ResultElement2DNode maxValue;
                ResultElement2DNode minValue;
                
                // Chooses the min/max search for the location mode: over nodes or elements, with
                // or without the element-to-part map. Unknown modes leave both values null.
                switch (location)
                {
                    case TypeLocationResult2D.InNode:
                        resultElements.FindMinMaxValueInList(_dictionnary, out maxValue, out minValue);
                        break;
                    case TypeLocationResult2D.InNodeAllPart:
                        resultElements.GetMinMaxValueForAllNodes(out maxValue, out minValue);
                        break;
                    case TypeLocationResult2D.InNodePart:
                        resultElements.GetMinMaxValueForEachNodes(out maxValue, out minValue);
                        break;
                    case TypeLocationResult2D.InElement:
                        resultElements.FindMinMaxValueInList_Element(_dictionnary, out maxValue, out minValue);
                        break;
                    case TypeLocationResult2D.InElementAllPart:
                        resultElements.GetMinMaxValueForEachElements(out maxValue, out minValue);
                        break;
                    case TypeLocationResult2D.InElementPart:
                        resultElements.GetMinMaxValueForEachElements_Dictionnary(_dictionnary, out maxValue, out minValue);
                        break;
                    default:
                        maxValue = null;
                        minValue = null;
                        break;
                }

                if (valueForce == TypeValueInternalForces2D.Nx || valueForce == TypeValueInternalForces2D.Ny ||
                    valueForce == TypeValueInternalForces2D.Nxy)
                {
                    // The index selects the component slot that CreateResultScene reads: slot 0
                    // Nx, 1 Ny, 2 Nxy, matching GetResultValue2D(0..2) below.
                    int indexForce = 0;
                    switch (valueForce)
                    {
                        case TypeValueInternalForces2D.Nx:  indexForce = 0; break;
                        case TypeValueInternalForces2D.Ny:  indexForce = 1; break;
                        case TypeValueInternalForces2D.Nxy: indexForce = 2; break;
                    }
                    double min = Double.PositiveInfinity;
                    double max = Double.NegativeInfinity;
                    CreateResultScene(resultElements, result, indexForce,
                        "Internal forces", string.Format("{0}", forceConverter.Convert(1d, typeof(string), "Unit", null)), forceConverter, allLines, matrix, 
                        min, max, Double.NegativeInfinity, Double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);
                }
                else if (valueForce == TypeValueInternalForces2D.N1 || valueForce == TypeValueInternalForces2D.N2)
                {
                    int index = 0;
                    switch (valueForce)
                    {
                        case TypeValueInternalForces2D.N1: index = 0; break;
                        case TypeValueInternalForces2D.N2: index = 1; break;
                    }
                    // Collects arrow anchor points in view coordinates, each with one tensor
                    // giving direction and magnitude.
                    IList<KeyValuePair<Point, IList<TenzorData>>> poitEffort = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    // Nodes can be shared between elements; this set makes each node object
                    // convert once, since a second pass would treat principal values as Nx, Ny,
                    // Nxy.
                    HashSet<ResultElement2DNode> listNodeUsed = new HashSet<ResultElement2DNode>();
                    foreach (var resultElementTemp in resultElements)
                    {
                        // At most one arrow per element, placed at the element's point rather than
                        // at the node. An element whose nodes were all used already gets no arrow
                        // here.
                        var firstNote = true;
                        foreach (var resultElementNodeTemp in resultElementTemp.GetAllNodes())
                        {
                            if (!listNodeUsed.Contains(resultElementNodeTemp))
                            {
                                // Builds principal values from the node's Nx, Ny and Nxy
                                // components.
                                var valueShow = new MainValues(resultElementNodeTemp.GetResultValue2D(0), resultElementNodeTemp.GetResultValue2D(1), resultElementNodeTemp.GetResultValue2D(2));
                                if (!increment_arrows && arrows && firstNote)
                                {
                                    var direction = index == 0 ? valueShow.Nx1Direction() : valueShow.Nx2Direction();
                                    // The magnitude is taken as absolute, and the direction vector
                                    // carries the orientation.
                                    var value = index == 0 ? Math.Abs(valueShow.Nx1) : Math.Abs(valueShow.Nx2);

                                    var point = resultElementTemp.Element.Point_to_Cote(result.AnalysisModel.Elements, vertexes);
                                    // The transform is skipped for the identity matrix; otherwise
                                    // the point is moved into the scene's drawing coordinates.
                                    if (!matrix.IsIdentity)
                                        point = matrix.Transform(point);
                                    poitEffort.Add(new KeyValuePair<Point, IList<TenzorData>>(point, new List<TenzorData>() { new TenzorData(direction, value) }));
                                    firstNote = false;
                                }
                                // Slots 0 and 1 now hold N1 and N2, so index 0 or 1 below colours
                                // by the chosen principal force; slot 2 still holds Nxy.
                                resultElementNodeTemp.SetResultValue2DTo(0, valueShow.Nx1);
                                resultElementNodeTemp.SetResultValue2DTo(1, valueShow.Nx2);
                                listNodeUsed.Add(resultElementNodeTemp);
                            }
                        }
                    }

                    double min = Double.PositiveInfinity;
                    double max = Double.NegativeInfinity;
                    // The element's component at the chosen index is rendered in place, which
                    // relies on the overwrite above.
                    CreateResultScene(resultElements, result, index, "Internal forces", 
                        string.Format("{0}", forceConverter.Convert(1d, typeof(string), "Unit", null)), forceConverter, allLines, matrix, min, max, 
                        Double.NegativeInfinity, Double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);
                    
                    // Write ARROWS
                    if (arrows)
                    {
                        if (increment_arrows)
                        {
                            // The min/max is recomputed over the unconverted clones.
                            increments.GetMinMaxValueForAllNodes(out maxValue, out minValue);

                            foreach (var resultElementTemp in increments)
                            {
                                // Only the first node of each cloned element feeds its arrow; an
                                // element with no nodes adds none.
                                var resultElementNodeTemp = resultElementTemp.GetAllNodes().FirstOrDefault();
                                if (resultElementNodeTemp != null)
                                {
                                    var valueShow = new MainValues(resultElementNodeTemp.GetResultValue2D(0), resultElementNodeTemp.GetResultValue2D(1), resultElementNodeTemp.GetResultValue2D(2));
                                    var direction = index == 0 ? valueShow.Nx1Direction() : valueShow.Nx2Direction();
                                    var value = index == 0 ? Math.Abs(valueShow.Nx1) : Math.Abs(valueShow.Nx2);

                                    var point = resultElementTemp.Element.Point_to_Cote(result.AnalysisModel.Elements, vertexes);
                                    if (!matrix.IsIdentity) point = matrix.Transform(point);
                                    poitEffort.Add(new KeyValuePair<Point, IList<TenzorData>>(point, new List<TenzorData>() { new TenzorData(direction, value) }));
                                }
                            }
                        }

                        var rect1 = scene.GetMaximumRectangle();
                        // The arrow size is 5% of the larger scene extent; for example, a 20 by 8
                        // rectangle gives 0.05 * 20 = 1.0.
                        var size = 0.05 * Math.Max(rect1.Width, rect1.Height);
                        var tensorPresenter2D = poitEffort.GetTenzorPresenter2D(size, 1, TenzorPallete.BlueRed, min, max, -1 * 0.0003, 1.0);
                        scene.SetTenzorPresenter2D(tensorPresenter2D);
                    }
                }
            }
            else
            {
                // Only Nx, Ny, Nxy, N1 and N2 are handled; any other force type throws here, after
                // the null checks have passed.
                throw new Exception("Error");
            }
            #endregion
        }
    }
}
