/*
 * Writes a results sheet for reinforcement bars that lie inside 2D wall parts. It has one row per
 * bar element, result position and nearby wall node. From the first nonlinear result it collects
 * 1D bar results and data and 2D wall results for resultCase, plus the same results for an earlier
 * self-weight or permanent sub-case. It indexes wall mesh nodes and vertices by X and Y, builds a
 * padded search box around each bar element, and finds the wall nodes inside that box. For each
 * node it fills input maps, calls crackCheckValue.Evaluate and copies the computed Values into 36
 * columns. Only nonLinearResults[0] is read throughout.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.ServiceTypes.Concrete;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
  public partial class ResultOutputMakerXls
  {
    /// <summary>
    /// Fills one sheet. Row 1 is the header and each later row is one evaluation. The rows depend
    /// on list alignment: the j-th entry of every result-type list must describe the same bar
    /// element.
    /// </summary>
    private void WriteCheckResultsSheet(SheetAccessor data, IEnumerable<IReinforcement2D> membersList, CrackCheckValue1D crackCheckValue)
    {
      // Returns before the sheet is even named when the first result's model is not an IDRModel2D,
      // so the sheet is left untouched.
      if (!(nonLinearResults[0].Model is IDRModel2D model))
        return;

      data.Name = ResourceStringTable.ReadString(9267);

      // The sheet is named before this check, so a null crackCheckValue leaves a named sheet with
      // no header and no rows.
      if (crackCheckValue == null)
        return;

      // Header 1
      data.Data[1, 1].Value = ResourceStringTable.ReadString(2754);
      // Row 1 holds 36 header cells. The row-writing block at the end fills the same 36 columns,
      // so adding a column means adding both a header here and a cell there.
      data.Data[1, 2].Value = ResourceStringTable.ReadString(2745);
      data.Data[1, 3].Value = ResourceStringTable.ReadString(2564);
      data.Data[1, 4].Value = ResourceStringTable.ReadString(2449);
      data.Data[1, 5].Value = ResourceStringTable.ReadString(4577);
      data.Data[1, 6].Value = ResourceStringTable.ReadString(9278);
      data.Data[1, 7].Value = ResourceStringTable.ReadString(9283);
      data.Data[1, 8].Value = ResourceStringTable.ReadString(5192);
      data.Data[1, 9].Value = ResourceStringTable.ReadString(9286);
      data.Data[1, 10].Value = ResourceStringTable.ReadString(5195);
      data.Data[1, 11].Value = ResourceStringTable.ReadString(9291);
      data.Data[1, 12].Value = ResourceStringTable.ReadString(9304);
      data.Data[1, 13].Value = ResourceStringTable.ReadString(9317);
      data.Data[1, 14].Value = ResourceStringTable.ReadString(9328);
      data.Data[1, 15].Value = ResourceStringTable.ReadString(9341);
      data.Data[1, 16].Value = ResourceStringTable.ReadString(9352);
      data.Data[1, 17].Value = ResourceStringTable.ReadString(9365);
      data.Data[1, 18].Value = ResourceStringTable.ReadString(9378);
      data.Data[1, 19].Value = ResourceStringTable.ReadString(9387);
      data.Data[1, 20].Value = ResourceStringTable.ReadString(9398);
      data.Data[1, 21].Value = ResourceStringTable.ReadString(9407);
      data.Data[1, 22].Value = ResourceStringTable.ReadString(9424);
      data.Data[1, 23].Value = ResourceStringTable.ReadString(9453);
      data.Data[1, 24].Value = ResourceStringTable.ReadString(9466);
      data.Data[1, 25].Value = ResourceStringTable.ReadString(9479);
      data.Data[1, 26].Value = ResourceStringTable.ReadString(9490);
      data.Data[1, 27].Value = ResourceStringTable.ReadString(9503);
      data.Data[1, 28].Value = ResourceStringTable.ReadString(9514);
      data.Data[1, 29].Value = ResourceStringTable.ReadString(9527);
      data.Data[1, 30].Value = ResourceStringTable.ReadString(9540);
      data.Data[1, 31].Value = ResourceStringTable.ReadString(9549);
      data.Data[1, 32].Value = ResourceStringTable.ReadString(9560);
      data.Data[1, 33].Value = ResourceStringTable.ReadString(9569);
      data.Data[1, 34].Value = ResourceStringTable.ReadString(9586);
      data.Data[1, 35].Value = ResourceStringTable.ReadString(5198);
      data.Data[1, 36].Value = ResourceStringTable.ReadString(9615);

      // Starts on the header row and is incremented before each write, so the first data row is 2.
      int rowIndex = 1;

      // Holds the positive values, not the keys, of NodeStates. For example, states {10→3, 11→0,
      // 12→-1} give {3}. 1D results and data whose ElementId is not in this set are dropped.
      var activeNodeIds = new HashSet<int>(nonLinearResults[0].AnalysisModel.NodeStates
        .Where(x => x.Value > 0)
        .Select(x => x.Value));

      // The "All" dictionaries collect, per result type, the entries of every member at
      // resultCase. The "Sel" ones hold the earlier case and stay null unless that case comes
      // strictly before resultCase.
      IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> resultData1DAll = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
      IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> resultData1DSel = null;

      IDictionary<DataType, List<DataElement1D>> dataData1DAll = new Dictionary<DataType, List<DataElement1D>>();

      IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> resultData2DAll = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
      IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> resultData2DSel = null;

      // Stays -1 when no earlier self-weight or permanent case qualifies.
      int caseResultSW = -1;

      IEnumerable<int> loadCaseIds = nonLinearResults[0].GetSubCaseIds(SubCaseType.SelfWeight);
      if (loadCaseIds.Any())
      {
        // Takes the highest self-weight sub-case id. For example, ids {1,3} with resultCase 5 give
        // caseResultSW 3 and new Sel dictionaries. With resultCase 3 it is also 3, but no Sel
        // dictionaries are made here; they are pointed at the All dictionaries further down.
        var caseId = loadCaseIds.Max();
        if (caseId <= resultCase)
        {
          caseResultSW = caseId;
        }

        if (caseId < resultCase)
        {
          resultData1DSel = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
          resultData2DSel = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
        }
      }

      // Permanent sub-cases are tried only when self-weight gave no usable case, either because
      // there are none or because the highest exceeds resultCase. The same rules apply. If both
      // fail, the Sel dictionaries stay null and Evaluate receives null selected-case maps.
      if (caseResultSW == -1)
      {
        loadCaseIds = nonLinearResults[0].GetSubCaseIds(SubCaseType.Permanent);
        if (loadCaseIds.Any())
        {
          var caseId = loadCaseIds.Max();
          if (caseId <= resultCase)
          {
            caseResultSW = caseId;
          }

          if (caseId < resultCase)
          {
            resultData1DSel = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
            resultData2DSel = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
          }
        }
      }

      // Results 1D
      var results1D = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
      // Groups the non-null Results1D entries by the result type in Value.Item1, giving one part
      // per type. Each part pairs that type with the (key, Item2) pairs that named it.
      foreach (var group in crackCheckValue.Results1D
                 .Where(x => x.Value != null)
                 .GroupBy(x => x.Value.Item1))
      {
        IList<Tuple<string, int>> keys = new List<Tuple<string, int>>();
        foreach (var v in group)
        {
          keys.Add(Tuple.Create(v.Key, v.Value.Item2));
        }

        var result = Tuple.Create(group.Key, keys);
        results1D.Add(result);
      }

      // Data 1D
      var data1D = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
      // Same grouping for Data1D, keyed by DataType.
      foreach (var group in crackCheckValue.Data1D
                 .Where(x => x.Value != null)
                 .GroupBy(x => x.Value.Item1))
      {
        IList<Tuple<string, int>> keys = new List<Tuple<string, int>>();
        foreach (var v in group)
        {
          keys.Add(Tuple.Create(v.Key, v.Value.Item2));
        }

        var result = Tuple.Create(group.Key, keys);
        data1D.Add(result);
      }

      // Results are appended member by member, in membersList order. The main loop reads index j
      // of every type's list, and of every Sel list, as one bar element, so each type must yield
      // the same filtered elements in the same order.
      foreach (var reinforcement in membersList)
      {
        // 1D
        foreach (var part in results1D)
        {
          var elementsAll = nonLinearResults[0].GetResults1D(part.Item1, reinforcement, resultCase);
          if (elementsAll != null)
          {
            var filteredAll = elementsAll.Where(x => activeNodeIds.Contains(x.ElementId));
            if (!resultData1DAll.TryGetValue(part.Item1, out var lstAllMembers))
            {
              lstAllMembers = new List<ResultElement1D>();
              resultData1DAll.Add(part.Item1, lstAllMembers);
            }

            lstAllMembers.AddRange(filteredAll);
          }

          // Earlier-case results are fetched only when that case comes strictly before resultCase.
          // That is exactly when resultData1DSel was allocated above, so it is not null here.
          if (caseResultSW > -1 && caseResultSW < resultCase)
          {
            var elementsSel = nonLinearResults[0].GetResults1D(part.Item1, reinforcement, caseResultSW);
            if (elementsSel != null)
            {
              var filteredSel = elementsSel.Where(x => activeNodeIds.Contains(x.ElementId));
              if (!resultData1DSel.TryGetValue(part.Item1, out var lstSelMembers))
              {
                lstSelMembers = new List<ResultElement1D>();
                resultData1DSel.Add(part.Item1, lstSelMembers);
              }

              lstSelMembers.AddRange(filteredSel);
            }
          }
        }

        foreach (var part in data1D)
        {
          // Data entries carry no load case and are fetched once per member and type.
          var dataElements = nonLinearResults[0].GetData1D(part.Item1, reinforcement);
          if (dataElements != null)
          {
            var filteredData = dataElements.Where(x => activeNodeIds.Contains(x.ElementId));
            if (!dataData1DAll.TryGetValue(part.Item1, out var lstData))
            {
              lstData = new List<DataElement1D>();
              dataData1DAll.Add(part.Item1, lstData);
            }

            lstData.AddRange(filteredData);
          }
        }
      }

      // Results 2D
      var results2D = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
      // 2D result types are grouped the same way as the 1D ones.
      foreach (var group in crackCheckValue.Results2D
                 .Where(x => x.Value != null)
                 .GroupBy(x => x.Value.Item1))
      {
        IList<Tuple<string, int>> keys = new List<Tuple<string, int>>();
        foreach (var v in group)
        {
          keys.Add(Tuple.Create(v.Key, v.Value.Item2));
        }

        var result = Tuple.Create(group.Key, keys);
        results2D.Add(result);
      }

      // 2D
      foreach (var wall in model.Member.Parts.OfType<Wall2D>())
      {
        // Wall results are gathered per Wall2D part without the activeNodeIds filter. A wall
        // element's row is found through an index built from the first type's list, so every type
        // must list the same elements in the same order.
        foreach (var part in results2D)
        {
          var elementsAll = nonLinearResults[0].GetResults2D(part.Item1, wall, resultCase);
          if (elementsAll != null)
          {
            if (!resultData2DAll.TryGetValue(part.Item1, out var lstAllMembers))
            {
              lstAllMembers = new List<ResultElement2D>();
              resultData2DAll.Add(part.Item1, lstAllMembers);
            }

            lstAllMembers.AddRange(elementsAll);
          }

          if (caseResultSW > -1 && caseResultSW < resultCase)
          {
            var elementsSel = nonLinearResults[0].GetResults2D(part.Item1, wall, caseResultSW);
            if (elementsSel != null)
            {
              if (!resultData2DSel.TryGetValue(part.Item1, out var lstSelMembers))
              {
                lstSelMembers = new List<ResultElement2D>();
                resultData2DSel.Add(part.Item1, lstSelMembers);
              }

              lstSelMembers.AddRange(elementsSel);
            }
          }
        }
      }

      // When the earlier case is resultCase itself, the Sel dictionaries alias the All ones, so
      // the selected-case maps carry the same values as the current ones.
      if (caseResultSW == resultCase)
      {
        resultData1DSel = resultData1DAll;
        resultData2DSel = resultData2DAll;
      }

      // Init runs before any tool call. Reset clears crackCheckValue before the per-node Evaluate
      // calls below.
      CheckValue2DTools.Init();
      var calcCase = nonLinearResults[0].CalcCase;
      var modelBounds = nonLinearResults[0].ModelBounds;
      crackCheckValue.Reset();

      // Node ids and vertex ids are separate id spaces, so each gets its own position map and is
      // looked up only in its own map.
      var dictLocalIdAndLocalPosition = nonLinearResults[0].AnalysisModel.Nodes.ToDictionary(x => x.Key, y => new Point(y.Value.X, y.Value.Y));
      var dictLocalIdAndLocalPositionNew = nonLinearResults[0].AnalysisModel.Vertices.ToDictionary(x => x.Id, y => new Point(y.X, y.Y));

      // The "Min" lists hold node ids with their X and Y, and the "Max" lists hold poly-element
      // vertex ids with their X and Y.
      var dictAllElementLocalIdAndDistanceToMinNode1D = new List<Tuple<int, double>>();
      var dictAllElementLocalIdAndDistanceToMinNode2D = new List<Tuple<int, double>>();
      var dictAllElementLocalIdAndDistanceToMaxNode1D = new List<Tuple<int, double>>();
      var dictAllElementLocalIdAndDistanceToMaxNode2D = new List<Tuple<int, double>>();
      // Maps each node id to the 2D elements using it, and each vertex id to the poly elements
      // using it.
      var dictAllElementIdAnalysisElemBaseAllNodes = new Dictionary<int, IList<IAnalysisElemBase>>();
      var dictAllVertexIdAnalysisElemBase = new Dictionary<int, IList<IAnalysisElemBase>>();

      IList<IAnalysisElemBase> revList;

      // Only elements inside modelBounds and owned by a Wall2D part are indexed. Node indices 0..3
      // are read when IsQuadratic is set, otherwise 0..2.
      foreach (var fem_element_2d in nonLinearResults[0].AnalysisModel.Elements2D)
      {
        if (modelBounds.Contains(fem_element_2d))
        {
          if (model.Member.Parts.FirstOrDefault(x => x.Id == fem_element_2d.OwnerId) is Wall2D)
          {
            for (int i = 0; i < (fem_element_2d.IsQuadratic ? 4 : 3); i++)
            {
              int elementLocalId = fem_element_2d.GetNodeId(i);
              // A node's coordinates are recorded only on first sight, so each id appears once in
              // the coordinate lists while its element list keeps growing.
              if (!dictAllElementIdAnalysisElemBaseAllNodes.TryGetValue(elementLocalId, out revList))
              {
                revList = new List<IAnalysisElemBase>();
                dictAllElementIdAnalysisElemBaseAllNodes.Add(elementLocalId, revList);

                // The indexer throws KeyNotFoundException if the element refers to a node missing
                // from Nodes.
                var point = dictLocalIdAndLocalPosition[elementLocalId];

                dictAllElementLocalIdAndDistanceToMinNode1D.Add(Tuple.Create(elementLocalId, point.X));
                dictAllElementLocalIdAndDistanceToMinNode2D.Add(Tuple.Create(elementLocalId, point.Y));
              }
              revList.Add(fem_element_2d);
            }
          }
        }
      }

      // A poly element registers its center node in the node map, and each of its vertices in the
      // vertex map.
      foreach (var fem_element_2d in nonLinearResults[0].AnalysisModel.Elements2DPoly)
      {
        if (modelBounds.Contains(fem_element_2d))
        {
          if (model.Member.Parts.FirstOrDefault(x => x.Id == fem_element_2d.OwnerId) is Wall2D)
          {
            var analysisElementLocalId = fem_element_2d.CenterNodeId;

            if (!dictAllElementIdAnalysisElemBaseAllNodes.TryGetValue(analysisElementLocalId, out revList))
            {
              revList = new List<IAnalysisElemBase>();
              dictAllElementIdAnalysisElemBaseAllNodes.Add(analysisElementLocalId, revList);

              var point = dictLocalIdAndLocalPosition[analysisElementLocalId];

              dictAllElementLocalIdAndDistanceToMinNode1D.Add(Tuple.Create(analysisElementLocalId, point.X));
              dictAllElementLocalIdAndDistanceToMinNode2D.Add(Tuple.Create(analysisElementLocalId, point.Y));
            }

            revList.Add(fem_element_2d);

            foreach (var localId in fem_element_2d.VertexIds)
            {
              // revList is reused here to hold the vertex map's element list.
              if (!dictAllVertexIdAnalysisElemBase.TryGetValue(localId, out revList))
              {
                revList = new List<IAnalysisElemBase>();
                dictAllVertexIdAnalysisElemBase.Add(localId, revList);

                Point point = dictLocalIdAndLocalPositionNew[localId];

                dictAllElementLocalIdAndDistanceToMaxNode1D.Add(Tuple.Create(localId, point.X));
                dictAllElementLocalIdAndDistanceToMaxNode2D.Add(Tuple.Create(localId, point.Y));
              }

              revList.Add(fem_element_2d);
            }
          }
        }
      }

      // Sorts each list ascending by coordinate; OrderBy is stable, so equal coordinates keep
      // insertion order. The range lookups below return index bounds into these sorted lists.
      dictAllElementLocalIdAndDistanceToMinNode1D = dictAllElementLocalIdAndDistanceToMinNode1D
        .OrderBy(x => x.Item2)
        .ToList();
      dictAllElementLocalIdAndDistanceToMinNode2D = dictAllElementLocalIdAndDistanceToMinNode2D
        .OrderBy(x => x.Item2)
        .ToList();
      dictAllElementLocalIdAndDistanceToMaxNode1D = dictAllElementLocalIdAndDistanceToMaxNode1D
        .OrderBy(x => x.Item2)
        .ToList();
      dictAllElementLocalIdAndDistanceToMaxNode2D = dictAllElementLocalIdAndDistanceToMaxNode2D
        .OrderBy(x => x.Item2)
        .ToList();

      // The union of all wall regions supplies the contour used for the center line and for point
      // categories.
      var lstAwareRegion2dObjects = new List<CI.Geometry2D.IRegion2D>();
      foreach (var wall in model.Member.Parts.OfType<Wall2D>())
      {
        lstAwareRegion2dObjects.Add(wall.CreateRegion());
      }
      // meshSize also pads the bar search box and sets how far that box extends before the bar's
      // start and past its last zone.
      double meshSize = nonLinearResults[0].AnalysisModel.MeshSettings.ElementSize;
      var allUnionRegion2D =
        CI.Geometry2D.RegionClipperExtension.GetUnionPoly(lstAwareRegion2dObjects, true, null, null);

      IList<Tuple<int, Point, Vector, Vector>> intervalContour1Region2D =
        allUnionRegion2D.GetIntervalContour1Region2D(bOnlyBndOriginalPoints: true);
      IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> dictCenterLine = null;
      // When the contour is null or empty, dictCenterLine stays null and is passed as null to
      // CreatePointsAndCategory.
      if (intervalContour1Region2D != null && intervalContour1Region2D.Count > 0)
      {
        var contourNodes = CheckValue2DTools.Tools.GetIntervalContour2Region2D(nonLinearResults[0],
          intervalContour1Region2D.Select(x => x.Item2).ToList(), dictLocalIdAndLocalPosition, dictLocalIdAndLocalPositionNew, meshSize);
        dictCenterLine = CheckValue2DTools.Tools.GetCenterLine(nonLinearResults[0], contourNodes, resultCase,
          dictLocalIdAndLocalPosition, dictLocalIdAndLocalPositionNew);
      }

      // Created once and passed to every GetNodesForBar call, so whatever they store persists
      // across all bars and positions.
      var directionForBarsArea = new Dictionary<int, IList<Point>>();
      var dictReinforcement2D = new Dictionary<IFemElement2D, double>();
      var pointsAndCategory = CheckValue2DTools.Tools.CreatePointsAndCategory(dictCenterLine, allUnionRegion2D,
        dictLocalIdAndLocalPosition, dictLocalIdAndLocalPositionNew);

      // First throws InvalidOperationException when nothing was collected. rt decides which list
      // drives the rows, and rt2D which list builds the element index.
      ResultElement1DReader.ResultType rt = resultData1DAll.Keys.First();
      ResultElement2DReader.ResultType rt2D = resultData2DAll.Keys.First();

      var dictElement2DIndex = new Dictionary<IAnalysisElemBase, int>();
      // Dictionary.Add throws if the same 2D element appears twice in that list.
      for (int i = 0; i < resultData2DAll[rt2D].Count; i++)
      {
        dictElement2DIndex.Add(resultData2DAll[rt2D][i].Element, i);
      }

      // Maps each 1D element to its index in the first data type's list, and that index is used
      // for every data type. As above, Add throws if an element repeats.
      DataType dataType = dataData1DAll.Keys.First();
      var dictElement1DIndex = new Dictionary<IFemElement1D, int>();
      for (int i = 0; i < dataData1DAll[dataType].Count; i++)
      {
        dictElement1DIndex.Add(dataData1DAll[dataType][i].Element, i);
      }

      // Stays 0 when the member has no Member2DAttribute.
      double thickness = 0d;
      var memberAttribute = ((ModelBase)model.Member).GetAttribute<Member2DAttribute>();
      if (memberAttribute != null)
      {
        thickness = memberAttribute.Thickness;
      }

      // Spacings are computed once for all bars before the loop, and the tool cache is cleared
      // afterwards.
      var barSpacings = CheckValue2DTools.Tools.GetBarSpacings(pointsAndCategory, membersList, model.Settings.State,
        dictLocalIdAndLocalPositionNew, nonLinearResults[0], dictElement1DIndex, dataData1DAll, crackCheckValue, activeNodeIds, thickness);
      CheckValue2DTools.Tools.ClearCache();

      // Ratios are cached per reinforcement. They are recomputed only when an element's
      // reinforcement differs, by reference, from the previous element's. Elements were appended
      // member by member, so runs of elements share one.
      IDictionary<int, double> reinforcementRatios = null;
      IReinforcement2D lastReinforcement = null;

      for (int j = 0; j < resultData1DAll[rt].Count; j++)
      {
        var resultElement = resultData1DAll[rt][j];
        var reinforcement = model.Member.Reinforcements.FirstOrDefault(r => r.Id == resultElement.ReinforcementId);
        if (lastReinforcement != reinforcement)
        {
          reinforcementRatios = CheckValue2DTools.Tools.GetReinforcementRatios(reinforcement, nonLinearResults[0].AnalysisModel);
          lastReinforcement = reinforcement;
        }

        var element1D = resultElement.Element;
        Point startPoint = dictLocalIdAndLocalPosition[element1D.StartNodeId];
        Point endPoint = dictLocalIdAndLocalPosition[element1D.EndNodeId];
        // For example, start (0,0) and end (2,0) give axis (2,0), direction (1,0), barPoint (4,0)
        // and normal (0,1).
        Vector axis = endPoint - startPoint;
        Vector direction = axis;
        direction.Normalize();
        // barPoint is passed by ref to GetNodesForBar, so any change made there carries into the
        // next position's call for this element.
        Point barPoint = startPoint + (axis * 2d);
        // The axis rotated a quarter turn counterclockwise, scaled to unit length.
        Vector normal = new Vector(-axis.Y, axis.X);
        normal.Normalize();
        // The box starts at the element's end points and is widened by each embedment zone below.
        Rect bounds = new Rect(startPoint, endPoint);

        IList<IEmbedmentZone> zones = null;
        // Only DataBondLimitElement1D entries are taken as bond data for the element.
        var bondData = nonLinearResults[0].GetData1D(reinforcement).OfType<DataBondLimitElement1D>().FirstOrDefault(x => x.Element == resultElement.Element);
        // The zones come from the bond data when an entry is found for this element.
        if (bondData != null)
        {
          zones = (bondData as DataBondLimitElement1D).EmbedmentZones;
        }
        else
        {
          // With no bond data, a single zone is built from 0.5, halfLength and -halfLength, where
          // halfLength is 7.5 diameters; for example, diameter 16 gives 120.
          double halfLength = reinforcement.Diameter * 15d / 2d;
          var defaultZones = new List<IEmbedmentZone>();
          defaultZones.Add(new EmbedmentZone(0.5, halfLength, -halfLength));
          zones = defaultZones;
        }

        // Packs start, axis and zones for GetNodesForBar.
        var barAxis = Tuple.Create(Tuple.Create(startPoint, axis), zones);

        for (int k = 0; k < zones.Count; k++)
        {
          // Only the first zone also pads the box one meshSize behind the start point, on both
          // sides of the bar.
          if (k == 0)
          {
            Point origin = startPoint - (direction * meshSize);
            bounds.Union(origin + (normal * (zones[k].Top + meshSize)));
            bounds.Union(origin + (normal * (zones[k].Bottom - meshSize)));
          }

          // Each zone's reference point sits midway to the next zone's Position, and the last
          // zone's sits at the end point. For example, Positions 0.2 and 0.6 give 0.4 for the
          // first zone and 1 for the second.
          double position = 1d;
          if (k < zones.Count - 1)
          {
            position = (zones[k].Position + zones[k + 1].Position) / 2d;
          }

          Point zonePoint = startPoint + (axis * position);
          // The last zone's point moves one meshSize past the end, so the box reaches beyond the
          // bar.
          if (k == zones.Count - 1)
          {
            zonePoint = zonePoint + (direction * meshSize);
          }

          // Top is padded outward by meshSize and Bottom by -meshSize, widening the box on both
          // sides of the axis.
          bounds.Union(zonePoint + (normal * (zones[k].Top + meshSize)));
          bounds.Union(zonePoint + (normal * (zones[k].Bottom - meshSize)));
        }

        int fromX = -1;
        int toX = -1;
        int fromY = -1;
        int toY = -1;
        IList<int> nodeIds = null;
        // In a Rect, Top is the smaller Y, so the X interval is Left..Right and the Y interval is
        // Top..Bottom. Both lookups must succeed; otherwise nodeIds stays null.
        if (CheckValue2DTools.Tools.TryFindRange(dictAllElementLocalIdAndDistanceToMinNode1D, bounds.TopLeft.X, bounds.TopRight.X, out fromX, out toX)
            && CheckValue2DTools.Tools.TryFindRange(dictAllElementLocalIdAndDistanceToMinNode2D, bounds.TopLeft.Y, bounds.BottomLeft.Y, out fromY, out toY))
        {
          nodeIds = CheckValue2DTools.Tools.IntersectIds(dictAllElementLocalIdAndDistanceToMinNode1D, fromX, toX,
            dictAllElementLocalIdAndDistanceToMinNode2D, fromY, toY);
        }

        // The bounds are reset to -1 before the same box search runs over the vertex lists.
        fromX = -1;
        toX = -1;
        fromY = -1;
        toY = -1;
        IList<int> vertexIds = null;
        if (CheckValue2DTools.Tools.TryFindRange(dictAllElementLocalIdAndDistanceToMaxNode1D, bounds.TopLeft.X, bounds.TopRight.X, out fromX, out toX)
            && CheckValue2DTools.Tools.TryFindRange(dictAllElementLocalIdAndDistanceToMaxNode2D, bounds.TopLeft.Y, bounds.BottomLeft.Y, out fromY, out toY))
        {
          vertexIds = CheckValue2DTools.Tools.IntersectIds(dictAllElementLocalIdAndDistanceToMaxNode1D, fromX, toX,
            dictAllElementLocalIdAndDistanceToMaxNode2D, fromY, toY);
        }

        for (int positionIndex = 0; positionIndex < resultElement.Positions.Count; positionIndex++)
        {
          // An element with neither node nor vertex hits writes no rows for any of its positions.
          if (nodeIds != null || vertexIds != null)
          {
            // Each type supplies position positionIndex of its j-th element. The selected-case map
            // stays null when there is no earlier case.
            IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> currCaseResult1DModelMember =
              new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
            IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> selectedCaseResult1DModelMember = resultData1DSel != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;

            foreach (ResultElement1DReader.ResultType rType in resultData1DAll.Keys)
            {
              currCaseResult1DModelMember.Add(rType, resultData1DAll[rType][j].Positions[positionIndex]);
              if (resultData1DSel != null)
              {
                selectedCaseResult1DModelMember.Add(rType, resultData1DSel[rType][j].Positions[positionIndex]);
              }
            }

            IDictionary<DataType, DataElement1D> data1DModelMember = new Dictionary<DataType, DataElement1D>();
            // The indexer throws if the 1D element has no data entry.
            int dataIndex = dictElement1DIndex[element1D];
            foreach (DataType dType in dataData1DAll.Keys)
            {
              data1DModelMember.Add(dType, dataData1DAll[dType][dataIndex]);
            }

            // Each yielded tuple gives the node id in Item1, its 2D element in Item3, and in Item4
            // the fallback value for both spacings.
            foreach (var node in CheckValue2DTools.Tools.GetNodesForBar(directionForBarsArea, nodeIds, vertexIds, nonLinearResults[0],
              dictAllElementIdAnalysisElemBaseAllNodes, dictAllVertexIdAnalysisElemBase, dictLocalIdAndLocalPosition, dictLocalIdAndLocalPositionNew,
              dictReinforcement2D, ref barPoint, resultCase, barAxis, meshSize))
            {
              var element2D = node.Item3;

              IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> currCaseResult2DModelMember = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
              IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> selectedCaseResult2DModelMember
                        = resultData2DSel != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;

              // The index comes from the first 2D type's list and is used for every type.
              int index2D = dictElement2DIndex[element2D];

              foreach (var group in resultData2DAll.Keys)
              {
                // Yields null when that element's result has no entry for the node.
                currCaseResult2DModelMember.Add(group, resultData2DAll[group][index2D].Nodes.FirstOrDefault(x => x.NodeId == node.Item1));
                if (resultData2DSel != null)
                {
                  selectedCaseResult2DModelMember.Add(group, resultData2DSel[group][index2D].Nodes.FirstOrDefault(x => x.NodeId == node.Item1));
                }
              }

              // Is null when no MemberPart2D has the element's OwnerId.
              var wall = model.Member.Parts.OfType<MemberPart2D>().FirstOrDefault(x => x.Id == element2D.OwnerId);

              // Input map for Evaluate. Add throws on a duplicate key, so AttributeNames must not
              // contain the keys added after the loop.
              IDictionary<string, double> item2 = new Dictionary<string, double>();
              foreach (string attributeName in crackCheckValue.AttributeNames)
              {
                item2.Add(attributeName, CheckValue2DTools.Tools.GetAttributeValue(nonLinearResults[0].AnalysisModel, element1D, element2D, attributeName));
              }

              // Throws if the ratio map has no entry for the element's Id.
              item2.Add(ResourceStringTable.ReadString(9634), reinforcementRatios[element1D.Id]);
              item2.Add(ResourceStringTable.ReadString(9653), model.Settings.State);
              // Flags are passed as 1 or 0.
              item2.Add(ResourceStringTable.ReadString(9666), model.Settings.NonPersistent ? 1 : 0);
              item2.Add(ResourceStringTable.ReadString(9689), model.Settings.IsRedesignStirrupSpacingMax ? 1 : 0);

              // Precomputed spacings also add a third entry of 1. Otherwise both spacings take
              // node.Item4 and that third entry is absent.
              if (barSpacings.ContainsKey(element1D))
              {
                item2.Add(ResourceStringTable.ReadString(9710), barSpacings[element1D].Item1);
                item2.Add(ResourceStringTable.ReadString(9723), barSpacings[element1D].Item2);
                item2.Add(ResourceStringTable.ReadString(9740), 1d);
              }
              else
              {
                item2.Add(ResourceStringTable.ReadString(9710), node.Item4);
                item2.Add(ResourceStringTable.ReadString(9723), node.Item4);
              }

              crackCheckValue.Evaluate(currCaseResult1DModelMember, currCaseResult2DModelMember, selectedCaseResult1DModelMember,
                selectedCaseResult2DModelMember, data1DModelMember, wall, reinforcement, model, calcCase, item2);

              // One row per bar element, position and wall node.
              rowIndex++;
              data.Data[rowIndex, 1].NumericValue = element1D.Id;
              data.Data[rowIndex, 2].Value = string.IsNullOrEmpty(reinforcement.Name) ? "" : reinforcement.Name;
              data.Data[rowIndex, 3].NumericValue = element2D.Id;
              data.Data[rowIndex, 4].NumericValue = node.Item1;
              // Columns 5 to 34 come from crackCheckValue.Values, read after Evaluate. Columns 10,
              // 13 and 25 use the same keys as the state and the two spacing entries put into
              // item2.
              CopyValueIfPresent(data.Data[rowIndex, 5], crackCheckValue.Values, ResourceStringTable.ReadString(4656));
              CopyValueIfPresent(data.Data[rowIndex, 6], crackCheckValue.Values, ResourceStringTable.ReadString(9753));
              CopyValueIfPresent(data.Data[rowIndex, 7], crackCheckValue.Values, ResourceStringTable.ReadString(9758));
              CopyValueIfPresent(data.Data[rowIndex, 8], crackCheckValue.Values, ResourceStringTable.ReadString(9769));
              CopyValueIfPresent(data.Data[rowIndex, 9], crackCheckValue.Values, ResourceStringTable.ReadString(9774));
              CopyValueIfPresent(data.Data[rowIndex, 10], crackCheckValue.Values, ResourceStringTable.ReadString(9653));
              CopyValueIfPresent(data.Data[rowIndex, 11], crackCheckValue.Values, ResourceStringTable.ReadString(9787));
              CopyValueIfPresent(data.Data[rowIndex, 12], crackCheckValue.Values, ResourceStringTable.ReadString(9796));
              CopyValueIfPresent(data.Data[rowIndex, 13], crackCheckValue.Values, ResourceStringTable.ReadString(9710));
              CopyValueIfPresent(data.Data[rowIndex, 14], crackCheckValue.Values, ResourceStringTable.ReadString(9805));
              CopyValueIfPresent(data.Data[rowIndex, 15], crackCheckValue.Values, ResourceStringTable.ReadString(9816));
              CopyValueIfPresent(data.Data[rowIndex, 16], crackCheckValue.Values, ResourceStringTable.ReadString(9821));
              CopyValueIfPresent(data.Data[rowIndex, 17], crackCheckValue.Values, ResourceStringTable.ReadString(9830));
              CopyValueIfPresent(data.Data[rowIndex, 18], crackCheckValue.Values, ResourceStringTable.ReadString(9845));
              CopyValueIfPresent(data.Data[rowIndex, 19], crackCheckValue.Values, ResourceStringTable.ReadString(9848));
              CopyValueIfPresent(data.Data[rowIndex, 20], crackCheckValue.Values, ResourceStringTable.ReadString(9853));
              CopyValueIfPresent(data.Data[rowIndex, 21], crackCheckValue.Values, ResourceStringTable.ReadString(9856));
              CopyValueIfPresent(data.Data[rowIndex, 22], crackCheckValue.Values, ResourceStringTable.ReadString(9865));
              CopyValueIfPresent(data.Data[rowIndex, 23], crackCheckValue.Values, ResourceStringTable.ReadString(9890));
              CopyValueIfPresent(data.Data[rowIndex, 24], crackCheckValue.Values, ResourceStringTable.ReadString(9903));
              CopyValueIfPresent(data.Data[rowIndex, 25], crackCheckValue.Values, ResourceStringTable.ReadString(9723));
              CopyValueIfPresent(data.Data[rowIndex, 26], crackCheckValue.Values, ResourceStringTable.ReadString(9916));
              CopyValueIfPresent(data.Data[rowIndex, 27], crackCheckValue.Values, ResourceStringTable.ReadString(9931));
              CopyValueIfPresent(data.Data[rowIndex, 28], crackCheckValue.Values, ResourceStringTable.ReadString(9940));
              CopyValueIfPresent(data.Data[rowIndex, 29], crackCheckValue.Values, ResourceStringTable.ReadString(9953));
              CopyValueIfPresent(data.Data[rowIndex, 30], crackCheckValue.Values, ResourceStringTable.ReadString(9972));
              CopyValueIfPresent(data.Data[rowIndex, 31], crackCheckValue.Values, ResourceStringTable.ReadString(9979));
              CopyValueIfPresent(data.Data[rowIndex, 32], crackCheckValue.Values, ResourceStringTable.ReadString(9988));
              CopyValueIfPresent(data.Data[rowIndex, 33], crackCheckValue.Values, ResourceStringTable.ReadString(9995));
              CopyValueIfPresent(data.Data[rowIndex, 34], crackCheckValue.Values, ResourceStringTable.ReadString(10008));

              // Column 35 keeps this default text unless the value is present and not NaN.
              string stiffeningText = ResourceStringTable.ReadString(10033);
              if (crackCheckValue.Values.ContainsKey(ResourceStringTable.ReadString(10042)))
              {
                if (!double.IsNaN(crackCheckValue.Values[ResourceStringTable.ReadString(10042)]))
                {
                  // The double is truncated to int before the enum cast; for example, 2.0 and 2.9
                  // both give 2.
                  stiffeningText = StiffeningModelLabel((StiffeningModel)(int)crackCheckValue.Values[ResourceStringTable.ReadString(10042)]);
                }
              }
              data.Data[rowIndex, 35].Value = stiffeningText;

              stiffeningText = "";
              // Column 36 maps 1 and 2 to texts. Any other value, a missing key or NaN leaves it
              // empty.
              if (crackCheckValue.Values.ContainsKey(ResourceStringTable.ReadString(10063)))
              {
                if (!double.IsNaN(crackCheckValue.Values[ResourceStringTable.ReadString(10063)]))
                {
                  switch ((int)crackCheckValue.Values[ResourceStringTable.ReadString(10063)])
                  {
                    case 0:
                      stiffeningText = "";
                      break;
                    case 1:
                      stiffeningText = ResourceStringTable.ReadString(10084);
                      break;
                    case 2:
                      stiffeningText = ResourceStringTable.ReadString(10105);
                      break;
                  }
                }
              }
              data.Data[rowIndex, 36].Value = stiffeningText;
            }
          }
        }
      }
    }
  }
}
