/*
 * Builds the fibre list for an annulus-sector shape by placing one concrete-strain stress point at
 * each of six outline vertices. The outline's start point and the end points of segments 4, 2, 1,
 * 0 and 3 are read in that fixed order. Each point is numbered 1 to 6 in that order and tagged
 * with the caller's component id.
 */
using CI.Geometry2D;
using SyneLin.GcssModeler;
using System.Collections.Generic;
using Point = CI.Geometry2D.IdaComPoint2D;
namespace SyneLin.WsLibCssService.Gcss.Service
{
	public partial class GcssFibresFactory
	{
		/// <summary>
		/// Returns a new list on every call. Shape.Outline needs at least five segments, because
		/// index 4 is read. Every point gets the same associatedComponentId.
		/// </summary>
		private static List<StressPointDataItem> CreateFibresForSimpleShape(ShapeAnnulusSector shape, int associatedComponentId)
		{
			List<StressPointDataItem> list = new List<StressPointDataItem>();
			StressPointDataItem stressPointDataItem = new StressPointDataItem();
			// PointCount follows insertion order, so point 1 is list[0] and point 6 is list[5].
			stressPointDataItem.PointCount = 1;
			stressPointDataItem.StressPointType = StressPointType.ConcreteStrain;
			StressPointDataItem stressPointDataItem2 = stressPointDataItem;
			stressPointDataItem2.X = shape.Outline.StartPoint.X;
			stressPointDataItem2.Y = shape.Outline.StartPoint.Y;
			// Every point here starts with zero effective strain and IsConstant false, so none is
			// held at a fixed strain.
			stressPointDataItem2.EffectiveStrain = 0.0;
			stressPointDataItem2.ComponentId = associatedComponentId;
			stressPointDataItem2.IsConstant = false;
			list.Add(stressPointDataItem2);
			StressPointDataItem stressPointDataItem3 = new StressPointDataItem();
			stressPointDataItem3.PointCount = 2;
			stressPointDataItem3.StressPointType = StressPointType.ConcreteStrain;
			// Vertices are taken as start point, then the ends of segments 4, 2, 1, 0 and 3, not
			// in segment order. Reordering these blocks changes which vertex each PointCount
			// refers to.
			stressPointDataItem3.X = shape.Outline.Segments[4].EndPoint.X;
			stressPointDataItem3.Y = shape.Outline.Segments[4].EndPoint.Y;
			stressPointDataItem3.EffectiveStrain = 0.0;
			stressPointDataItem3.ComponentId = associatedComponentId;
			stressPointDataItem3.IsConstant = false;
			list.Add(stressPointDataItem3);
			StressPointDataItem stressPointDataItem4 = new StressPointDataItem();
			stressPointDataItem4.PointCount = 3;
			stressPointDataItem4.StressPointType = StressPointType.ConcreteStrain;
			Point pointCrdg = shape.Outline.Segments[2].EndPoint;
			stressPointDataItem4.X = pointCrdg.X;
			stressPointDataItem4.Y = pointCrdg.Y;
			stressPointDataItem4.EffectiveStrain = 0.0;
			stressPointDataItem4.ComponentId = associatedComponentId;
			stressPointDataItem4.IsConstant = false;
			list.Add(stressPointDataItem4);
			StressPointDataItem stressPointDataItem5 = new StressPointDataItem();
			stressPointDataItem5.PointCount = 4;
			stressPointDataItem5.StressPointType = StressPointType.ConcreteStrain;
			Point pointCrdg2 = shape.Outline.Segments[1].EndPoint;
			stressPointDataItem5.X = pointCrdg2.X;
			stressPointDataItem5.Y = pointCrdg2.Y;
			stressPointDataItem5.EffectiveStrain = 0.0;
			stressPointDataItem5.ComponentId = associatedComponentId;
			stressPointDataItem5.IsConstant = false;
			list.Add(stressPointDataItem5);
			StressPointDataItem stressPointDataItem6 = new StressPointDataItem();
			stressPointDataItem6.PointCount = 5;
			stressPointDataItem6.StressPointType = StressPointType.ConcreteStrain;
			// The end of segment 0 becomes point 5, even though it is the first segment.
			Point pointCrdg3 = shape.Outline.Segments[0].EndPoint;
			stressPointDataItem6.X = pointCrdg3.X;
			stressPointDataItem6.Y = pointCrdg3.Y;
			stressPointDataItem6.EffectiveStrain = 0.0;
			stressPointDataItem6.ComponentId = associatedComponentId;
			stressPointDataItem6.IsConstant = false;
			list.Add(stressPointDataItem6);
			StressPointDataItem stressPointDataItem7 = new StressPointDataItem();
			stressPointDataItem7.PointCount = 6;
			stressPointDataItem7.StressPointType = StressPointType.ConcreteStrain;
			stressPointDataItem7.X = shape.Outline.Segments[3].EndPoint.X;
			stressPointDataItem7.Y = shape.Outline.Segments[3].EndPoint.Y;
			stressPointDataItem7.EffectiveStrain = 0.0;
			stressPointDataItem7.ComponentId = associatedComponentId;
			stressPointDataItem7.IsConstant = false;
			list.Add(stressPointDataItem7);
			// The list always holds exactly six points, one per block above.
			return list;
		}
	}
}
