/*
 * Builds rebar outline polygons for one component part of a 2D or 3D reinforcement model along a
 * position polyline. Requested edge indices are checked against the part's edge data, and
 * out-of-range ones are dropped and reported through the issues list. Each remaining edge is
 * matched to the position segments lying on it, and each match sets that segment's offset and a
 * direction flag. The offsets feed SortPolyLineSegmentsIds, and only its closed result is used. A
 * single edge goes to the model's own helix builder, while several edges go through
 * GetRebarHelixFromTuples.
 */
using CI.CrossSection;
using CI.Geometry2D;
using SyneLin.DRDesign.Nonconformity.Issues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign
{
  public static partial class ReinforcementHelper
  {
#pragma warning disable SA1600 // Elements should be documented
    /// <summary>
    /// Returns null when no usable edge, no segment match or no closed corrected polyline is found.
    /// The issues list may be null, and then nothing is reported. Invalid entries are removed from
    /// the caller's edgeIndices list.
    /// </summary>
    internal static IList<IPolygon2D> CreateReinforcementPolygons(IDRModel drm, IPolyLine2D position,
      int indexComponentPart, List<int> edgeIndices,
      double odFirstLayer, double odNextLayers, double ncl, double concreteLength, double concreteWidth,
      double rotation, List<Type> issues, List<double> gapsFromReinforcementToConcreteEdgeFromBeginForMesh,
      bool calcAllRingsStartLastWay, bool lapReinforcement)
    {
      bool containsLaps = true;
      // The part's full edge list is used here only for its count, to validate the requested
      // indices.
      IList<MemberPartEdgeData> mpPartEdgeData = MemberPartEdgeData.FillMemberPartEdgeData(drm, indexComponentPart, containsLaps);

      List<int> indicesToDelete = new List<int>();
      foreach (var i in edgeIndices)
      {
        // Indices at or beyond the edge count are invalid: with 4 edges, index 4 or 7 is removed
        // while 0 to 3 stay. The issue type is added at most once.
        if (i > (mpPartEdgeData.Count) - 1)
        {
          if (issues != null)
            if (!issues.Contains(typeof(IssueReinforcementMissingEdge)))
              issues.Add(typeof(IssueReinforcementMissingEdge));
          indicesToDelete.Add(i);
        }
      }

      if (indicesToDelete.Count > 0)
      {
        // Removal happens after the loop because changing edgeIndices while enumerating it would
        // throw. Each entry removes one occurrence, so duplicated invalid indices are all removed.
        foreach (var i in indicesToDelete)
        {
          bool b = edgeIndices.Remove(i);
        }
      }

      List<MemberPartEdgeData> edgesData = new List<MemberPartEdgeData>();
      foreach (var i in edgeIndices)
      {
        // Edges whose data comes back null are skipped without an issue.
        MemberPartEdgeData mpEdgeData = MemberPartEdgeData.FillMemberPartEdgeData(drm, indexComponentPart, i, containsLaps);
        if (mpEdgeData != null)
        {
          edgesData.Add(mpEdgeData);
        }
      }

      // Remove ends
      RemoveEndsFromMergedEdges(edgesData, issues);

      if (edgesData.Count() == 0)
      {
        if (issues != null)
          if (!issues.Contains(typeof(IssueReinforcementMissingEdge)))
            issues.Add(typeof(IssueReinforcementMissingEdge));
        return null;
      }

      IList<int> innerEdgeIndices = null;
      // These are the segment indices of the position that belong to holes or inner parts, and
      // they start with zero offset.
      if (drm is IDRModel2D drm2D)
      {
        innerEdgeIndices = drm2D.GetOuterAndInternalHolesIndices(position);
      }
      else if (drm is IDRModel3D drm3D)
      {
        innerEdgeIndices = drm3D.FindPartIndicesInListOnLine(drm3D.GetMemberIndex(drm3D.PointGuid), position);
      }

      List<double> odLengths = new List<double>();
      double odRingDiameter;
      int edgeInitIndex = -1;

      // There is one offset per position segment, in segment order, so odLengths can later be
      // indexed by segment number. With ncl 30 and concreteWidth 12, an outer segment gets 36 and
      // an inner one gets 0.
      foreach (var se in position.GetSegments())
      {
        edgeInitIndex++;
        if (innerEdgeIndices != null && innerEdgeIndices.Any(i => i == edgeInitIndex))
          odRingDiameter = 0;
        else
          odRingDiameter = ncl + concreteWidth / 2;

        odLengths.Add(odRingDiameter);
      }

      List<Tuple<int, bool>> edgesBeginEndTuple = new List<Tuple<int, bool>>();
      int jumpCnt = 0;
      foreach (var edge in edgesData)
      {
        Point a = edge.BeginPoint;
        Point b = edge.EndPoint;

        int start = 0;

        Point previous = (Point)position.StartPoint;
        foreach (var se in position.GetSegments())
        {
          Point current = (Point)se.EndPoint;

          // A segment belongs to the edge only when both its endpoints lie on the edge segment
          // from a to b within 1e-06. Here start is that segment's index in position.
          if (MathHelper.IsPointOnSegment(ref previous, ref a, ref b, 1e-06) && MathHelper.IsPointOnSegment(ref current, ref a, ref b, 1e-06))
          {
            var direction_forward2 = true;
            // Edge types carrying flag 8 or 16 mark the ring end, so the segment is recorded as
            // running backward.
            if (((int)edge.Type & 8) > 0 || ((int)edge.Type & 16) > 0)
            {
              // The end of the reinforcement ring
              direction_forward2 = false;
            }

            var tt = Tuple.Create(start, direction_forward2);
            edgesBeginEndTuple.Add(tt);

            // Matched segments take mesh gaps in the order they are matched across all edges, and
            // the last gap is reused once the gaps run out. With gaps 20 and 25, concreteWidth 12
            // and rotation 0, three matches get 26, 31 and 31. Without gaps, ncl is used in place
            // of the gap.
            if (gapsFromReinforcementToConcreteEdgeFromBeginForMesh != null)
            {
              if (gapsFromReinforcementToConcreteEdgeFromBeginForMesh.Count > 0)
              {
                if (gapsFromReinforcementToConcreteEdgeFromBeginForMesh.Count > jumpCnt)
                {
                  odLengths[start] = gapsFromReinforcementToConcreteEdgeFromBeginForMesh[jumpCnt] + concreteWidth / 2 + rotation;
                  jumpCnt++;
                }
                else
                  odLengths[start] = gapsFromReinforcementToConcreteEdgeFromBeginForMesh.Last() + concreteWidth / 2 + rotation;
              }
              else
              {
                odLengths[start] = ncl + concreteWidth / 2 + rotation;
              }
            }
            else
            {
              odLengths[start] = ncl + concreteWidth / 2 + rotation;
            }
          }

          previous = current;
          start++;
        }
      }

      if (edgesBeginEndTuple.Count == 0)
      {
        return null;
      }

      List<IPolyLine2D> positionCorrected = SortPolyLineSegmentsIds(position, odLengths, ncl + concreteWidth / 2, -1, true);
      if (positionCorrected == null || positionCorrected.Count == 0)
      {
        return null;
      }

      IPolyLine2D pClosed = positionCorrected.Find(p => p.IsClosed());
      if (pClosed == null)
      {
        return null;
      }

      List<IPolygon2D> rebarHelixs = new List<IPolygon2D>();
      if (edgesData.Count() == 1)
      {
        var epd = edgesData.FirstOrDefault();
        IList<IPolygon2D> p = null;
        if (drm is IDRModel2D d2)
          p = d2.CreateRebarHelixReinforcement2D(position, indexComponentPart, epd.EdgeIndex,
            EdgeOrientationType.FromBegin, TypeEdgePosition.PartEdge, 0, Math.Abs(odFirstLayer), ncl, concreteLength, concreteWidth, 0);
        else if (drm is IDRModel3D d3)
          p = d3.CreateRebarHelixReinforcement2D(position, indexComponentPart, epd.EdgeIndex,
            EdgeOrientationType.FromBegin, TypeEdgePosition.PartEdge, 0, Math.Abs(odFirstLayer), ncl, concreteLength, concreteWidth, 0);

        if (issues != null)
        {
          // Earlier issues are discarded here, so only the one-edge issue remains in the list.
          issues.Clear();
          issues.Add(typeof(IssueReinforcementMoreEdgesOnOneEdge));
        }

        if (p != null)
        {
          if (p.Count <= 0)
          {
            return null;
          }

          return p;
        }

        return null;
      }
      else
      {
        // When the corrected outline has a different segment count, position's segment indices no
        // longer line up with it. Each tuple is therefore moved to the closed-outline segment
        // nearest the midpoint of its original segment, keeping its direction flag.
        if (pClosed.GetSegments().Count() != position.GetSegments().Count())
        {
          // it is necessary to sort tuples to match the original position
          List<Tuple<int, bool>> edgesBeginEndTupleDone = edgesBeginEndTuple.ToList();
          edgesBeginEndTuple.Clear();
          foreach (var t in edgesBeginEndTupleDone)
          {
            var oneDone = t.Item1;

            ISegment2D rebarSegment = position.GetSegment(oneDone);
            Point one = oneDone == 0 ? (Point)position.StartPoint : (Point)position.GetSegment(oneDone - 1).EndPoint;
            Point center = rebarSegment.GetPointByPercentage(ref one, .5);
            int index = -1;
            double minimalDist = double.MaxValue;

            one = (Point)pClosed.StartPoint;
            for (int i = 0; i < pClosed.GetSegments().Count(); i++)
            {
              Point two = (Point)pClosed.GetSegment(i).EndPoint;
              Vector v = two - one;
              var dist = MathHelper.GetDistancePointAndClosedSegment(ref one, ref v, ref center);
              if (dist < minimalDist)
              {
                minimalDist = dist;
                index = i;
              }

              one = two;
            }

            edgesBeginEndTuple.Add(Tuple.Create(index, t.Item2));
          }
        }

        // Only the last polygon from GetRebarHelixFromTuples is kept, so this path returns a
        // single-element list.
        IPolygon2D r = GetRebarHelixFromTuples(edgesBeginEndTuple, pClosed, odFirstLayer, odNextLayers,
          calcAllRingsStartLastWay, lapReinforcement).Last();
        rebarHelixs.Add(r);

        if (rebarHelixs.Count <= 0)
        {
          return null;
        }

        return rebarHelixs;
      }
    }
#pragma warning restore SA1600
  }
}
