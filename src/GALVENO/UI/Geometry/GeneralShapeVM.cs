using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.ControlLibraryWpf;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Editor of a general shape: it edits copies of the outline and openings of a region and writes
	/// them back to the region in UpdateModel.
	/// </summary>
	public class GeneralShapeVM
	{
		private readonly IPolyLine2D outlineClone;
		private SceneControl2D sceneControl;
		private bool multiEditing;

		public GeneralShapeVM(IRegion2D region)
		{
			Region = region;
			outlineClone = region?.Outline?.Clone();
			OpeningsClone = region?.Openings.Select(o => o.Clone()).ToList();
		}

		/// <summary>The region edited.</summary>
		public IRegion2D Region { get; }

		/// <summary>Copies of the openings, edited in place of the region's own.</summary>
		public IList<IPolyLine2D> OpeningsClone { get; }

		/// <summary>The scene showing the edited shape; made on first use.</summary>
		public SceneControl2D SceneControl
		{
			get
			{
				if (sceneControl == null)
				{
					sceneControl = new SceneControl2D();
					RedrawScene();
				}
				return sceneControl;
			}
		}

		/// <summary>A value of the grid changed: redraws the shape unless a multi-edit is running.</summary>
		public void GridEdit()
		{
			if (!multiEditing)
				RedrawScene();
		}

		/// <summary>A multi-edit starts: redraws wait for its end.</summary>
		public void BeginEdit()
		{
			multiEditing = true;
		}

		/// <summary>A multi-edit ends: the shape is redrawn.</summary>
		public void EndEdit()
		{
			multiEditing = false;
			RedrawScene();
		}

		/// <summary>True when the centre of gravity of the edited shape lies inside its outline and in no opening.</summary>
		public bool CheckCenterOfGravity()
		{
			if (outlineClone == null)
				return false;
			var ch = new Region2DCharacteristics().GetCharacteristics(new Region2D(outlineClone, OpeningsClone ?? new List<IPolyLine2D>()));
			var cg = new Point(ch.CentroidX, ch.CentroidY);
			return ch.Area > 0 && IsInside(outlineClone, cg) && (OpeningsClone == null || !OpeningsClone.Any(o => IsInside(o, cg)));
		}

		/// <summary>Lets the scene go after the edit is over.</summary>
		public void Release()
		{
			sceneControl = null;
		}

		private void RedrawScene()
		{
			if (sceneControl == null)
				return;
			var scene = new Scene2D();
			var pen = new Scene2D.Pen(Colors.Black);
			if (outlineClone != null)
				scene.AddPolygon(CssCharacteristics.GetPoints(outlineClone), pen, new Scene2D.Brush(Colors.LightGray));
			foreach (var opening in OpeningsClone ?? Enumerable.Empty<IPolyLine2D>())
				scene.AddPolygon(CssCharacteristics.GetPoints(opening), pen, new Scene2D.Brush(Colors.White));
			sceneControl.UpdateScene(scene, true);
		}

		// even-odd ray test
		private static bool IsInside(IPolyLine2D polyline, Point p)
		{
			var pts = CssCharacteristics.GetPoints(polyline);
			bool inside = false;
			for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
			{
				if ((pts[i].Y > p.Y) != (pts[j].Y > p.Y) && p.X < (pts[j].X - pts[i].X) * (p.Y - pts[i].Y) / (pts[j].Y - pts[i].Y) + pts[i].X)
					inside = !inside;
			}
			return inside;
		}

		/// <summary>Writes the edited outline and openings to Region; false without a region.</summary>
		public bool UpdateModel()
		{
			if (Region == null)
				return false;
			Region.Outline = outlineClone;
			Region.Openings.Clear();
			foreach (var opening in OpeningsClone)
				Region.Openings.Add(opening);
			return true;
		}
	}
}
