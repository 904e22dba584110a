/*
 * Builds a fixed set of six stress-point items for a shape, with one overload for ShapeL and one
 * for ShapeLl that give the same layout. Each overload takes the first point of the shape's
 * Points() sequence, then the first five vertices returned by SimplifyOutline(0). Each point
 * becomes a new StressPointDataItem with a General type, Z of 0, Hollow false and the caller's
 * component id. Material runs from 1 to 6 in the order the items are added. Both methods are
 * static, share no state and return a fresh list on each call.
 */
using CI.BasicTypes;
using CI.SceneDrw2D;
using CI.GraphicModel;
using CI.Geometry2D;
using CI.Presentation2D;
using SyneLin.GcssModeler;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.WsLibCssService.Gcss.Service
{
	public partial class GcssFibresFactory
	{
		/// <summary>
		/// Returns exactly six items, or throws if the shape has too few points.
		/// Points().ElementAt(0) needs at least one point, and SimplifyOutline(0) must yield at
		/// least five, since indexes 0 to 4 are read. ElementAt throws ArgumentOutOfRangeException
		/// past the end, so no partial list is returned.
		/// </summary>
		private static List<StressPointDataItem> CreateFibresForSimpleShape(ShapeL shape, int associatedComponentId)
		{
			// list2 to list7 all hold this same reference, so every Add below appends to the one
			// list that is returned.
			List<StressPointDataItem> list = new List<StressPointDataItem>();
			List<StressPointDataItem> list2 = list;
            // Only this first item is read from Points(); the other five come from the simplified
            // outline, so the result can hold the same coordinates twice if the outline starts at
            // Points()[0].
            StressPointDataItem stressPointDataItem = new StressPointDataItem();
            stressPointDataItem.Material = 1;
			stressPointDataItem.StressPointType = StressPointType.General;
            stressPointDataItem.X = shape.Points().ElementAt(0).X;
			stressPointDataItem.Y = shape.Points().ElementAt(0).Y;
			stressPointDataItem.Z = 0.0;
			stressPointDataItem.AssociatedComponentId = associatedComponentId;
			stressPointDataItem.Hollow = false;
            list2.Add(stressPointDataItem);

			List<StressPointDataItem> list3 = list;
            StressPointDataItem stressPointDataItem2 = new StressPointDataItem();
            stressPointDataItem2.Material = 2;
            stressPointDataItem2.StressPointType = StressPointType.General;
            StressPointDataItem item = stressPointDataItem2;
            // SimplifyOutline(0) is called again for every coordinate read. X and Y of one item
            // come from separate calls, so they pair up only if each call returns the same
            // sequence.
            item.X = shape.SimplifyOutline(0).ElementAt(0).X;
			item.Y = shape.SimplifyOutline(0).ElementAt(0).Y;
			item.Z = 0.0;
			item.AssociatedComponentId = associatedComponentId;
			item.Hollow = false;
            list3.Add(item);

			List<StressPointDataItem> list4 = list;
            StressPointDataItem stressPointDataItem3 = new StressPointDataItem();
            stressPointDataItem3.Material = 3;
            stressPointDataItem3.StressPointType = StressPointType.General;
            StressPointDataItem item2 = stressPointDataItem3;
            // Material 3 takes the outline vertex at index 1. The Material number is always one
            // more than the outline index for items 2 to 6.
            item2.X = shape.SimplifyOutline(0).ElementAt(1).X;
			item2.Y = shape.SimplifyOutline(0).ElementAt(1).Y;
			item2.Z = 0.0;
			item2.AssociatedComponentId = associatedComponentId;
			item2.Hollow = false;
            list4.Add(item2);

			List<StressPointDataItem> list5 = list;
            StressPointDataItem stressPointDataItem4 = new StressPointDataItem();
            stressPointDataItem4.Material = 4;
            stressPointDataItem4.StressPointType = StressPointType.General;
            StressPointDataItem item3 = stressPointDataItem4;
            item3.X = shape.SimplifyOutline(0).ElementAt(2).X;
			item3.Y = shape.SimplifyOutline(0).ElementAt(2).Y;
			item3.Z = 0.0;
			item3.AssociatedComponentId = associatedComponentId;
			item3.Hollow = false;
            list5.Add(item3);

			List<StressPointDataItem> list6 = list;
            StressPointDataItem stressPointDataItem5 = new StressPointDataItem();
            stressPointDataItem5.Material = 5;
            stressPointDataItem5.StressPointType = StressPointType.General;
            // Index 3 needs a fourth outline vertex; a four-vertex outline would still fail at the
            // next item, on index 4.
            stressPointDataItem5.X = shape.SimplifyOutline(0).ElementAt(3).X;
			stressPointDataItem5.Y = shape.SimplifyOutline(0).ElementAt(3).Y;
			stressPointDataItem5.Z = 0.0;
			stressPointDataItem5.AssociatedComponentId = associatedComponentId;
			stressPointDataItem5.Hollow = false;
            list6.Add(stressPointDataItem5);

			List<StressPointDataItem> list7 = list;
            StressPointDataItem stressPointDataItem6 = new StressPointDataItem();
            stressPointDataItem6.Material = 6;
            stressPointDataItem6.StressPointType = StressPointType.General;
            stressPointDataItem6.X = shape.SimplifyOutline(0).ElementAt(4).X;
			stressPointDataItem6.Y = shape.SimplifyOutline(0).ElementAt(4).Y;
			stressPointDataItem6.Z = 0.0;
			stressPointDataItem6.AssociatedComponentId = associatedComponentId;
			stressPointDataItem6.Hollow = false;
            list7.Add(stressPointDataItem6);

			// Order is fixed: Points()[0], then outline vertices 0, 1, 2, 3 and 4, matching
			// Material values 1 to 6.
			return list;
		}
		/// <summary>
		/// Same six-item layout and the same point-count preconditions as the ShapeL overload,
		/// applied to a ShapeLl.
		/// </summary>
		private static List<StressPointDataItem> CreateFibresForSimpleShape(ShapeLl shape, int associatedComponentId)
		{
			List<StressPointDataItem> list = new List<StressPointDataItem>();
			List<StressPointDataItem> list2 = list;
            StressPointDataItem stressPointDataItem = new StressPointDataItem();
            stressPointDataItem.Material = 1;
			stressPointDataItem.StressPointType = StressPointType.General;
			stressPointDataItem.X = shape.Points().ElementAt(0).X;
            StressPointDataItem item = stressPointDataItem;
            // Points() is read again here for Y rather than reusing the point fetched for X on the
            // line above.
            IdaComPoint2D idaComPoint2D = shape.Points().ElementAt(0);
			item.Y = idaComPoint2D.Y;
			item.Z = 0.0;
			item.AssociatedComponentId = associatedComponentId;
			item.Hollow = false;
            list2.Add(stressPointDataItem);

			List<StressPointDataItem> list3 = list;
            StressPointDataItem stressPointDataItem2 = new StressPointDataItem();
            stressPointDataItem2.Material = 2;
			stressPointDataItem2.StressPointType = StressPointType.General;
            StressPointDataItem item2 = stressPointDataItem2;
            // Each coordinate takes its own SimplifyOutline(0) call and ElementAt, so Y is read
            // from a second call even though X and Y use the same index.
            IdaComPoint2D idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(0);
			item2.X = idaComPoint2D2.X;
            // item2 and item3 name the same item as stressPointDataItem2, so Y set through item3
            // is part of the item added through item2.
            StressPointDataItem item3 = item2;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(0);
			item3.Y = idaComPoint2D2.Y;
			item2.Z = 0.0;
			item2.AssociatedComponentId = associatedComponentId;
			item2.Hollow = false;
            list3.Add(item2);

			List<StressPointDataItem> list4 = list;
            StressPointDataItem stressPointDataItem3 = new StressPointDataItem();
            stressPointDataItem3.Material = 3;
			stressPointDataItem3.StressPointType = StressPointType.General;
            StressPointDataItem item4 = stressPointDataItem3;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(1);
			item4.X = idaComPoint2D2.X;
            StressPointDataItem item5 = item4;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(1);
			item5.Y = idaComPoint2D2.Y;
			item4.Z = 0.0;
			item4.AssociatedComponentId = associatedComponentId;
			item4.Hollow = false;
            list4.Add(item4);

			List<StressPointDataItem> list5 = list;
            StressPointDataItem stressPointDataItem4 = new StressPointDataItem();
            stressPointDataItem4.Material = 4;
			stressPointDataItem4.StressPointType = StressPointType.General;
            StressPointDataItem item6 = stressPointDataItem4;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(2);
			item6.X = idaComPoint2D2.X;
            StressPointDataItem item7 = item6;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(2);
			item7.Y = idaComPoint2D2.Y;
			item6.Z = 0.0;
			item6.AssociatedComponentId = associatedComponentId;
			item6.Hollow = false;
            list5.Add(item6);

			List<StressPointDataItem> list6 = list;
            StressPointDataItem stressPointDataItem5 = new StressPointDataItem();
            stressPointDataItem5.Material = 5;
			stressPointDataItem5.StressPointType = StressPointType.General;
            StressPointDataItem item8 = stressPointDataItem5;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(3);
			item8.X = idaComPoint2D2.X;
            StressPointDataItem item9 = item8;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(3);
			item9.Y = idaComPoint2D2.Y;
			item8.Z = 0.0;
			item8.AssociatedComponentId = associatedComponentId;
			item8.Hollow = false;
            list6.Add(item8);

			List<StressPointDataItem> list7 = list;
            StressPointDataItem stressPointDataItem6 = new StressPointDataItem();
            stressPointDataItem6.Material = 6;
			stressPointDataItem6.StressPointType = StressPointType.General;
            StressPointDataItem item10 = stressPointDataItem6;
            // Index 4 is the last vertex read; an outline with fewer than five vertices throws
            // here.
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(4);
			item10.X = idaComPoint2D2.X;
            StressPointDataItem item11 = item10;
            idaComPoint2D2 = shape.SimplifyOutline(0).ElementAt(4);
			item11.Y = idaComPoint2D2.Y;
			item10.Z = 0.0;
			item10.AssociatedComponentId = associatedComponentId;
			item10.Hollow = false;
            list7.Add(item10);

			// Returns six items in the same order and with the same Material numbers as the ShapeL
			// overload.
			return list;
		}
	}
}
