/*
 * Indexes analysis-model nodes placed on a region's boundary, with a planar and a spatial class
 * that work alike. Callers first register one node per vertex with AddNode and each boundary
 * segment's node list with AddSegmentNodes. Later lookups combine a segment's stored list with the
 * vertex nodes at its start and end. Each segment's start point is taken from the previous
 * segment's end, so lookups walk every boundary loop in order. GetLengthRange gives the smallest
 * and largest spacing between consecutive stored nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AM=AnalysisModel;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;

namespace Singletons
{
		   
	class PlanarNodeIndex
	{
		/// <summary>
		/// Vertex nodes keyed by point; Point compares by value, so coordinates must match exactly.
		/// </summary>
		readonly IDictionary<Point,AM.Node> _pointNode;
		/// <summary>
		/// Per-segment node lists; on lookup these come first, followed by the segment's vertex
		/// nodes.
		/// </summary>
		readonly IDictionary<ISegment2D, IList<AM.Node>> _lineNodes;
		readonly IRegion2D _region;
		
		public PlanarNodeIndex(IRegion2D region)
		{
			_region = region;
			_pointNode = new Dictionary<Point, AM.Node>();
			_lineNodes = new Dictionary<ISegment2D, IList<AM.Node>>();
		}

		internal IRegion2D Region { get { return _region;}}

		/// <summary>
		/// Dictionary.Add throws ArgumentException if the point already has a node, so each vertex
		/// can be registered only once.
		/// </summary>
		internal void AddNode(Point p, AM.Node n)
		{
			this._pointNode.Add(p, n); 
		}

		internal void AddSegmentNodes(ISegment2D s, IList<AM.Node> pn)
		{
			this._lineNodes.Add(s, pn); 
		}

		/// <summary>
		/// Returns null when no node was registered at p.
		/// </summary>
		internal AM.Node FindNode(Point p)
		{
			AM.Node n;
			this._pointNode.TryGetValue(p, out n); 
			return n;
		}

		/// <summary>
		/// Copies the stored list so callers cannot alter the index. It then walks the outline,
		/// then each opening, carrying each segment's start as the previous end, until it finds s
		/// by reference and appends its start and end vertex nodes. If s lies on no boundary, only
		/// the stored nodes come back.
		/// </summary>
		internal IList<AM.Node> GetSegmentNodes(ISegment2D s)
		{
			List<AM.Node> n = new List<AM.Node>();
			IList<AM.Node> a;
			if (this._lineNodes.TryGetValue(s, out a))
			{
				n.AddRange(a);
			}
			var p = this.Region.Outline.StartPoint;
			foreach (var seg in this.Region.Outline.Segments)
			{
				if (seg == s)
				{
					this.AddNode(p.ToPoint2D(), n, seg);
					return n;
				}
				p = seg.EndPoint;
			}
			if (this.Region.Openings != null)
			{
				foreach (var bnd in this.Region.Openings)
				{
					p = bnd.StartPoint;
					foreach (var seg in bnd.Segments)
					{
						if (seg == s)
						{
							this.AddNode(p.ToPoint2D(), n, seg);
							return n;
						}
						p = seg.EndPoint;
					}
				}
			}
			return n;
		}

		/// <summary>
		/// For segments A→B and B→C the result is A→B's nodes, nA, nB, B→C's nodes, nC; nB appears
		/// once because AddNode skips nodes already present.
		/// </summary>
		internal IList<AM.Node> GetPolyLineNodes(IPolyLine2D p)
		{
			List<AM.Node> n = new List<AM.Node>();
			var prev = p.StartPoint;
			foreach (var seg in p.Segments)
			{
				IList<AM.Node> a;
				if (this._lineNodes.TryGetValue(seg, out a))
				{
					n.AddRange(a);
				}
				this.AddNode(prev.ToPoint2D(), n, seg);
				prev = seg.EndPoint; 
			}

			return n;
		}

		/// <summary>
		/// Takes DistToPlane between each consecutive pair in every stored list; with no pair at
		/// all it returns (double.MaxValue, double.MinValue).
		/// </summary>
		internal Tuple<double, double> GetLengthRange()
		{
			double min = double.MaxValue, max = double.MinValue;
			foreach (var p in this._lineNodes)
			{
				var n = p.Value;
				if (n.Count > 0)
				{
					var prev = n[0];
					for (var i = 1; i < n.Count; i++)
					{
						var nd = n[i];
						var dist = prev.DistToPlane(nd);
						min = Math.Min(min, dist);
						max = Math.Max(max, dist);
						prev = nd;
					}
				}
			}

			return Tuple.Create(min, max);
		}

		/// <summary>
		/// Appends the nodes at the segment's start and end, if registered, skipping ones already
		/// in result so shared vertices appear once.
		/// </summary>
		private void AddNode(Point prev, IList<AM.Node> result, ISegment2D seg)
		{
			var pt = this.FindNode(prev); 
			if (pt != null)
			{
				if (! result.Contains(pt))
				{
					result.Add(pt);
				}
			}
			pt = this.FindNode(seg.EndPoint.ToPoint2D()); 
			if (pt != null)
			{
				if (! result.Contains(pt))
				{
					result.Add(pt);
				}
			}
		}
	}
		 
	/// <summary>
	/// Spatial counterpart of PlanarNodeIndex; each loop's first start point comes from its first
	/// segment rather than from the loop.
	/// </summary>
	class SpatialNodeIndex
	{
		readonly IDictionary<IPoint3D, AM.Node> _pointNode;
		readonly IDictionary<ISegment3D, IList<AM.Node>> _lineNodes;
		readonly IRegion3D _region;
		
		public SpatialNodeIndex(IRegion3D region)
		{
			_region = region;
			_pointNode = new Dictionary<IPoint3D, AM.Node>();
			_lineNodes = new Dictionary<ISegment3D, IList<AM.Node>>();
		}

		internal IRegion3D Region { get { return _region; } }

		internal void AddNode(Point3D p, AM.Node n)
		{
			this._pointNode.Add(p, n);
		}

		internal void AddSegmentNodes(ISegment3D s, IList<AM.Node> pn)
		{
			this._lineNodes.Add(s, pn);
		}

		internal AM.Node FindNode(IPoint3D p)
		{
			AM.Node n;
			this._pointNode.TryGetValue(p, out n);
			return n;
		}

		internal IList<AM.Node> GetSegmentNodes(ISegment3D s)
		{
			List<AM.Node> n = new List<AM.Node>();
			IList<AM.Node> a;
			if (this._lineNodes.TryGetValue(s, out a))
			{
				n.AddRange(a);
			}
			var p = this.Region.Outline.Segments.FirstOrDefault().StartPoint;
			foreach (var seg in this.Region.Outline.Segments)
			{
				if (seg == s)
				{
					this.AddNode(p, n, seg);
					return n;
				}
				p = seg.EndPoint;
			}
			if (this.Region.Openings != null)
			{
				foreach (var bnd in this.Region.Openings)
				{
					p = bnd.Segments.FirstOrDefault().StartPoint;
					foreach (var seg in bnd.Segments)
					{
						if (seg == s)
						{
							this.AddNode(p, n, seg);
							return n;
						}
						p = seg.EndPoint;
					}
				}
			}
			return n;
		}

		internal IList<AM.Node> GetPolyLineNodes(IPolyLine3D l)
		{
			List<AM.Node> n = new List<AM.Node>();
			var p = l.Segments.FirstOrDefault().StartPoint;
			foreach (var seg in l.Segments)
			{
				IList<AM.Node> a;
				if (this._lineNodes.TryGetValue(seg, out a))
				{
					n.AddRange(a);
				}
				this.AddNode(p, n, seg);
				p = seg.EndPoint; 
			}

			return n;
		}

		internal Tuple<double, double> GetLengthRange()
		{
			double min = double.MaxValue, max = double.MinValue;
			foreach (var p in this._lineNodes)
			{
				var n = p.Value;
				if (n.Count > 0)
				{
					var prev = n[0];
					for (var i = 1; i < n.Count; i++)
					{
						var nd = n[i];
						var dist = prev.DistToPlane(nd);
						min = Math.Min(min, dist);
						max = Math.Max(max, dist);
						prev = nd;
					}
				}
			}

			return Tuple.Create(min, max);
		}

		private void AddNode(IPoint3D prev, IList<AM.Node> result, ISegment3D seg)
		{
			var pt = this.FindNode(prev);
			if (pt != null)
			{
				if (!result.Contains(pt))
				{
					result.Add(pt);
				}
			}
			pt = this.FindNode(seg.EndPoint);
			if (pt != null)
			{
				if (!result.Contains(pt))
				{
					result.Add(pt);
				}
			}
		}
	}
}
