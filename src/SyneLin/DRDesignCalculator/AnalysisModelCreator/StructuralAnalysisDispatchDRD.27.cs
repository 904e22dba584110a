/*
 * Chains connection line segments into 2D polylines by joining segments whose endpoints coincide
 * within 1E-06. Unused segments are swept repeatedly, and each sweep grows the current chain at
 * either end. A segment joins either as given or as its FlipRotate result, in which case its start
 * comes from GetStartForNextItemMerged. When a sweep consumes nothing, the chain becomes a
 * polyline and a new one is started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI;
using CI.Geometry2D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private IList<IPolyLine2D> DispatchSegmentsToPolyLines(IList<ConnectionLineSegment> lines)
		{
			IList<IPolyLine2D> result = new List<IPolyLine2D>();
			// The current chain; each entry pairs a start point with its segment, and only the
			// first entry's point becomes the polyline's start.
			List<Tuple<Point, ISegment2D>> list = new List<Tuple<Point, ISegment2D>>();
			List<ConnectionLineSegment> list2 = lines.ToList<ConnectionLineSegment>();
			// The remaining count before a sweep, compared afterwards to detect a sweep that
			// consumed no segment.
			int num = list2.Count<ConnectionLineSegment>();
			while (list2.Count<ConnectionLineSegment>() > 0)
			{
				// Iterates over a copy because matched segments are removed from list2 inside the
				// loop.
				foreach (ConnectionLineSegment segment in list2.ToList<ConnectionLineSegment>())
				{
					if (list.Count<Tuple<Point, ISegment2D>>() > 0)
					{
						// Four endpoint tests are tried in order: start meets chain end (append),
						// end meets chain start (prepend), then start-to-start and end-to-end
						// using the FlipRotate result.
						if (DRDesignConvert.MakeReIntersectForConnectionLine(segment.Start, DRDesignConvert.Convert(list.Last<Tuple<Point, ISegment2D>>().Item2.End), 1E-06))
						{
							list.Add(Tuple.Create<Point, ISegment2D>(segment.Start, segment.Segment));
							list2.Remove(segment);
						}
						else if (DRDesignConvert.MakeReIntersectForConnectionLine(segment.Segment.End, DRDesignConvert.Convert(list[0].Item1), 1E-06))
						{
							list.Insert(0, Tuple.Create<Point, ISegment2D>(segment.Start, segment.Segment));
							list2.Remove(segment);
						}
						else if (DRDesignConvert.MakeReIntersectForConnectionLine(segment.Start, list[0].Item1, 1E-06))
						{
							ISegment2D head = segment.Segment.FlipRotate() as ISegment2D;
							Point start = segment.Start;
							Point start2 = this.GetStartForNextItemMerged(head, ref start);
							list.Insert(0, Tuple.Create<Point, ISegment2D>(start2, head));
							list2.Remove(segment);
						}
						else if (DRDesignConvert.MakeReIntersectForConnectionLine(segment.Segment.End, list.Last<Tuple<Point, ISegment2D>>().Item2.End, 1E-06))
						{
							ISegment2D eq = segment.Segment.FlipRotate() as ISegment2D;
							Point start3 = segment.Start;
							Point start4 = this.GetStartForNextItemMerged(eq, ref start3);
							list.Add(Tuple.Create<Point, ISegment2D>(start4, eq));
							list2.Remove(segment);
						}
					}
					else
					{
						list.Add(Tuple.Create<Point, ISegment2D>(segment.Start, segment.Segment));
						list2.Remove(segment);
					}
				}
				// No progress, so the chain is closed. For two disjoint segments A and B, sweep
				// one seeds A, sweep two matches nothing and flushes A, and sweep three seeds B.
				if (num == list2.Count<ConnectionLineSegment>())
				{
					if (list.Count<Tuple<Point, ISegment2D>>() > 0)
					{
						PolyLine2D polyLine2D = new PolyLine2D();
						polyLine2D.Add(DRDesignConvert.Convert(list[0].Item1));
						polyLine2D.Segments.AddRange(from e in list
						select e.Item2);
						result.Add(polyLine2D);
					}
					list.Clear();
				}
				num = list2.Count<ConnectionLineSegment>();
			}
			// The loop exits once every segment is used, so the last chain is flushed here.
			if (list.Count<Tuple<Point, ISegment2D>>() > 0)
			{
				PolyLine2D polyLine2D2 = new PolyLine2D();
				polyLine2D2.Add(DRDesignConvert.Convert(list[0].Item1));
				polyLine2D2.Segments.AddRange(from e in list
				select e.Item2);
				result.Add(polyLine2D2);
			}
			return result;
		}
	}
}
