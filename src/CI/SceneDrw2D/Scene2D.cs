using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CI.SceneDrw2D
{
	/// <summary>
	/// A 2D drawing scene: the lines, paths, texts, marks, dimensions and inserted sub-scenes the
	/// presenters build. It holds what is put in it and knows its extent; drawing it is the
	/// renderer's work (a negative size is a size relative to the paper, as the callers use it).
	/// </summary>
	public partial class Scene2D
	{
		public enum CommonShape { None, Arrow, SimpleArrow, iLineArrow }

		public enum MarkShape { Circle, CircleO, FilledDot, Cross }

		public enum FontStyle { Normal, Regular, Bold, Italic }

		public enum TextAlign
		{
			Left, Right, Center, Top, Bottom, Up, Down, Baseline, LeftBaseline, RightBaseline, BaseLeft, BaseRight,
			BottomLeft, TopLeft, TopRight, CenterRight, MiddleRight, LeftDown, HBaseVBottom, LEFT_BOTTOM, LEFT_TOP, RIGHT_TOP, eAT_Right, eAT_Middle
		}

		public enum DimAlign { Horizontal, Specialaligned }

		public enum DimLinearShape { None, Closedarrowfilled }

		public enum DimCollectionType { BoundBox, Chain }

		public enum TypeCoordinate { XRight_YUp, XRight_YDown }

		/// <summary>Makers of the drawing items.</summary>
		public static class GraphicLibrary
		{
			public static class Path2D
			{
				/// <summary>A polyline of line segments through the points; a closed one joins back to the first.</summary>
				public static CI.GiCL2D.Path2D.Polyline CreatePolyline(IList<Point> points, bool closed)
				{
					var polyline = new CI.GiCL2D.Path2D.Polyline { Begin = points[0], IsClosed = closed };
					foreach (Point point in points.Skip(1))
						polyline.Segments.Add(new CI.GiCL2D.Path2D.LineSegment { End = point });
					return polyline;
				}
			}
		}

		/// <summary>Line style: colour, width and dash pattern.</summary>
		public class Pen
		{
			public Pen() : this(Colors.Black) { }

			public Pen(Color color, double width = 0.0, double[] dashPattern = null)
			{
				Color = color;
				Width = width;
				DashPattern = dashPattern;
			}

			public Color Color { get; set; }

			public double Width { get; set; }

			public double[] DashPattern { get; set; }

			public void Dash(double length) => DashPattern = PatternDash(length);

			/// <summary>Dots: short strokes with gaps of the given length.</summary>
			public void Dot(double gap) => DashPattern = new[] { gap / 10.0, gap };

			/// <summary>Dash-dot: dashes of the given length, the dot a ratio of it.</summary>
			public void DashDot(double length, double dotRatio) => DashPattern = new[] { length, length * dotRatio, length * dotRatio, length * dotRatio };

			/// <summary>Dash length of a dashed line (0 for a solid one).</summary>
			public double StrokePattern
			{
				get => DashPattern != null && DashPattern.Length > 0 ? DashPattern[0] : 0.0;
				set => DashPattern = value == 0.0 ? null : PatternDash(value);
			}

			public static double[] PatternDash(double length) => new[] { length, length };

			public static Pen Create(Color color, double width) => new Pen(color, width);

			public static Pen CreatePen(Color color, double width) => new Pen(color, width);
		}

		/// <summary>Fill: a solid colour or, with an angle and spacing, a hatching drawn with a pen.</summary>
		public class Brush
		{
			public Brush(Color color) { Color = color; }

			public Brush(double angle, double spacing, Color color, Pen pen)
			{
				Angle = angle;
				Spacing = spacing;
				Color = color;
				Pen = pen;
			}

			public Color Color { get; set; }

			public double Angle { get; set; }

			public double Spacing { get; set; }

			public Pen Pen { get; set; }

			public static Brush Create(Color color) => new Brush(color);

			public static implicit operator Brush(SolidColorBrush brush) => brush == null ? null : new Brush(brush.Color);
		}

		public class HatchingBrush : Brush
		{
			public HatchingBrush(double angle, double spacing, Color color, Pen pen) : base(angle, spacing, color, pen) { }
		}

		/// <summary>Text style: font family, colour, style and background.</summary>
		public class FontPattern
		{
			public FontPattern() : this(string.Empty, Colors.Black) { }

			public FontPattern(string family, Color color, FontStyle style = FontStyle.Normal, Color? backgroundColor = null)
			{
				Family = family;
				Color = color;
				Style = style;
				BackgroundColor = backgroundColor ?? Colors.Transparent;
			}

			public string Family { get; set; }

			public Color Color { get; set; }

			public FontStyle Style { get; set; }

			public Color BackgroundColor { get; set; }
		}

		public class TextAttribute : FontPattern
		{
			public TextAttribute(string family, Color color, FontStyle style, Color? backgroundColor) : base(family, color, style, backgroundColor) { }
		}

		/// <summary>Style of dimensions: line, text, end symbol, digits and the value converter.</summary>
		public class DimPattern
		{
			public DimPattern(Pen pen, FontPattern font)
			{
				Pen = pen;
				Font = font;
			}

			public Pen Pen { get; set; }

			public FontPattern Font { get; set; }

			public DimLinearShape Symbol { get; set; }

			public int NumDigit { get; set; }

			public IValueConverter ValueConverter { get; set; }
		}

		public class ArrowPattern
		{
			public ArrowPattern(Color color, double angle)
			{
				Color = color;
				Angle = angle;
			}

			public Color Color { get; }

			public double Angle { get; }
		}

		public class MarkPattern
		{
			public MarkPattern(Color color) { Color = color; }

			public Color Color { get; }
		}

		public class BlockInsertStack
		{
			public enum Orientation { Horizontal, Vertical }
		}

		/// <summary>A polyline given by its points.</summary>
		public class Polyline
		{
			public Polyline(IEnumerable<Point> points, bool closed, object tag)
			{
				Points = points?.ToList() ?? new List<Point>();
				IsClosed = closed;
				Tag = tag;
			}

			public List<Point> Points { get; }

			public bool IsClosed { get; }

			public object Tag { get; }
		}

		/// <summary>Coordinate system of the scene.</summary>
		public class CoordinateSetting
		{
			public TypeCoordinate Coordinate { get; set; }
		}

		public abstract class SceneItem : ISceneItem
		{
			public string Name { get; set; }

			public object Tag { get; set; }

			public string ToolTip { get; set; }

			public abstract Rect Bounds { get; }

			protected static Rect BoundsOf(IEnumerable<Point> points)
			{
				var rect = Rect.Empty;
				foreach (var p in points)
					rect.Union(p);
				return rect;
			}
		}

		/// <summary>A line, a polyline or a closed region, stroked with a pen and filled with a brush.</summary>
		public class PathItem : SceneItem
		{
			public List<Point> Points { get; } = new List<Point>();

			public object Geometry { get; set; }

			public bool IsClosed { get; set; }

			public Pen Pen { get; set; }

			public Brush Brush { get; set; }

			public CommonShape StartShape { get; set; }

			public CommonShape EndShape { get; set; }

			public double ShapeSize { get; set; }

			public override Rect Bounds => BoundsOf(Points);
		}

		public class TextItem : SceneItem
		{
			public string Text { get; set; }

			public double Height { get; set; }

			public Point Position { get; set; }

			public double Angle { get; set; }

			public TextAlign Align { get; set; }

			public FontPattern Font { get; set; }

			// the text's own size depends on the renderer's font; its anchor point is its extent here
			public override Rect Bounds => new Rect(Position, Position);
		}

		public class MarkItem : SceneItem
		{
			public List<Point> Points { get; } = new List<Point>();

			public MarkShape Shape { get; set; }

			public double Size { get; set; }

			public Color Color { get; set; }

			public object Text { get; set; }

			public int ArrowIndex { get; set; } = -1;

			public int MarkIndex { get; set; } = -1;

			public override Rect Bounds
			{
				get
				{
					var rect = BoundsOf(Points);
					if (!rect.IsEmpty && Size > 0)
						rect.Inflate(Size, Size);
					return rect;
				}
			}
		}

		public class CircleItem : SceneItem
		{
			public Point Center { get; set; }

			public double Radius { get; set; }

			public Brush Brush { get; set; }

			public override Rect Bounds => new Rect(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
		}

		/// <summary>A dimension: measured points, where the dimension line goes and its style.</summary>
		public class DimMultiLevel : SceneItem
		{
			/// <summary>The measured points, one array a level.</summary>
			public List<Point[]> DimMulti { get; } = new List<Point[]>();

			public Point Position { get; set; }

			public double Offset { get; set; }

			public double Angle { get; set; }

			public double LevelDistance { get; set; }

			public DimAlign Align { get; set; }

			public DimPattern Pattern { get; set; }

			public object Geometry { get; set; }

			public override Rect Bounds
			{
				get
				{
					var rect = BoundsOf(DimMulti.SelectMany(l => l));
					rect.Union(Position);
					return rect;
				}
			}
		}

		/// <summary>A scene inserted with a scale, a rotation (degrees) and an origin.</summary>
		public class BlockInsert : SceneItem
		{
			public Scene2D Scene { get; set; }

			public object Content { get; set; }

			public double Scale { get; set; } = 1.0;

			public double Rotation { get; set; }

			public Point Origin { get; set; }

			public bool Flipped { get; set; }

			public Matrix Transform
			{
				get
				{
					var m = Matrix.Identity;
					if (Flipped)
						m.Scale(1, -1);
					m.Scale(Scale, Scale);
					m.Rotate(Rotation);
					m.Translate(Origin.X, Origin.Y);
					return m;
				}
			}

			public override Rect Bounds
			{
				get
				{
					var inner = Scene?.Bounds ?? (Content as ISceneItem)?.Bounds ?? Rect.Empty;
					if (inner.IsEmpty)
						return new Rect(Origin, Origin);
					var m = Transform;
					return BoundsOf(new[] { inner.TopLeft, inner.TopRight, inner.BottomLeft, inner.BottomRight }.Select(p => m.Transform(p)));
				}
			}
		}

		readonly List<ISceneItem> items = new List<ISceneItem>();

		public static Scene2D Create() => new Scene2D();

		public static Pen CreatePen(Color color, double width) => new Pen(color, width);

		public static Brush CreateTransparentBrush(Color color) => new Brush(Color.FromArgb(0, color.R, color.G, color.B));

		public string Name { get; set; }

		public string Url { get; set; }

		public string LayerName { get; set; }

		public bool IsVisible { get; set; } = true;

		public CoordinateSetting Coordinate { get; set; } = new CoordinateSetting();

		public IList<ISceneItem> SceneItems => items;

		public bool IsEmpty => items.Count == 0;

		/// <summary>Extent of all items.</summary>
		public Rect Bounds
		{
			get
			{
				var rect = Rect.Empty;
				foreach (var item in items)
					rect.Union(item.Bounds);
				return rect;
			}
		}

		public Rect BoundingBox => Bounds;

		public Rect Extend => Bounds;

		public Rect GetBoundsFitted() => Bounds;

		public Rect GetMaximumRectangle() => Bounds;

		public Rect GetBounds() => Bounds;

		public Rect BoundRectangle() => Bounds;

		public Rect GetEnclosingRect() => Bounds;

		public Rect ItemContentBoundary => Bounds;

		public void ClearItems() => items.Clear();

		readonly List<object> presenters = new List<object>();

		/// <summary>Presenters that draw into the scene when it is shown (tensor crosses and the like).</summary>
		public IList<object> Presenters => presenters;

		public void AddPresenter(object presenter) => presenters.Add(presenter);

		/// <summary>The tensor presenter of the scene; setting one replaces the one set before.</summary>
		public object TenzorPresenter2D { get; private set; }

		public void SetTenzorPresenter2D(object presenter)
		{
			if (TenzorPresenter2D != null)
				presenters.Remove(TenzorPresenter2D);
			TenzorPresenter2D = presenter;
			if (presenter != null)
				presenters.Add(presenter);
		}

		T AddItem<T>(T item, object tag, string name = null, string toolTip = null) where T : SceneItem
		{
			item.Tag = tag;
			item.Name = name;
			item.ToolTip = toolTip;
			items.Add(item);
			return item;
		}

		static List<Point> PointsOf(object geometry)
		{
			switch (geometry)
			{
				case IEnumerable<Point> points: return points.ToList();
				case Polyline polyline: return polyline.Points;
				default: return new List<Point>();
			}
		}

		PathItem AddPath(object geometry, bool closed, Pen pen, Brush brush, object tag)
		{
			var item = new PathItem { Geometry = geometry, IsClosed = closed, Pen = pen, Brush = brush };
			item.Points.AddRange(PointsOf(geometry));
			return AddItem(item, tag);
		}

		public ISceneItem AddLine(Point p1, Point p2, Pen pen, object tag = null)
		{
			var item = new PathItem { Pen = pen };
			item.Points.Add(p1);
			item.Points.Add(p2);
			return AddItem(item, tag);
		}

		public ISceneItem Line(Point p1, Point p2, Pen pen, object tag) => AddLine(p1, p2, pen, tag);

		public ISceneItem DrawLine(Point p1, Point p2, Pen pen, object tag) => AddLine(p1, p2, pen, tag);

		public ISceneItem AddLine2D(Point p1, Point p2, Pen pen, object tag) => AddLine(p1, p2, pen, tag);

		/// <summary>A line with a shape (an arrow) at its start and/or end.</summary>
		public ISceneItem AddLineMarked(Point p1, Point p2, CommonShape? arrowP1 = null, CommonShape? arrowP2 = null, double lineWidth = 0.0, Pen pen = null, object tag = null)
		{
			var item = new PathItem
			{
				Pen = pen ?? new Pen(),
				StartShape = arrowP1 ?? CommonShape.None,
				EndShape = arrowP2 ?? CommonShape.None,
				ShapeSize = lineWidth
			};
			item.Points.Add(p1);
			item.Points.Add(p2);
			return AddItem(item, tag);
		}

		public ISceneItem AddItem(Point p1, Point p2, CommonShape? arrowP1, CommonShape? arrowP2, double lineWidth, Pen pen) =>
			AddLineMarked(p1, p2, arrowP1, arrowP2, lineWidth, pen);

		public ISceneItem AddPolyline(Polyline polyline, Pen pen, Brush brush, object tag = null) => AddPath(polyline, polyline?.IsClosed ?? false, pen, brush, tag);

		public ISceneItem AddPolyline(Polyline polyline, Pen pen, object tag) => AddPath(polyline, polyline?.IsClosed ?? false, pen, null, tag);

		public ISceneItem AddPolygon(IEnumerable<Point> polygon, Pen pen, Brush brush, object tag = null) => AddPath(polygon, true, pen, brush, tag);

		public ISceneItem AddRegion(object region, Pen pen, object tag = null) => AddPath(region, true, pen, null, tag);

		public ISceneItem AddRegion(object region, Brush brush, object tag = null) => AddPath(region, true, null, brush, tag);

		public ISceneItem Draw(object path, Pen pen, Brush brush) => AddPath(path, false, pen, brush, null);

		public ISceneItem AddCircle(Point center, double radius, Brush brush, object tag = null) =>
			AddItem(new CircleItem { Center = center, Radius = radius, Brush = brush }, tag);

		public ISceneItem AddText(string text, double height, Point position, double angle, TextAlign align, FontPattern font = null, object tag = null) =>
			AddItem(new TextItem { Text = text, Height = height, Position = position, Angle = angle, Align = align, Font = font ?? new FontPattern() }, tag);

		public ISceneItem AddText2D(string text, double height, Point position, double angle, TextAlign align, FontPattern font = null, object tag = null) =>
			AddText(text, height, position, angle, align, font, tag);

		public ISceneItem DrawText(string text, double height, Point position, double angle, TextAlign align, FontPattern font = null, object tag = null) =>
			AddText(text, height, position, angle, align, font, tag);

		public ISceneItem AddMark(Point point, MarkShape shape, double size, Color color, object tag = null)
		{
			var item = new MarkItem { Shape = shape, Size = size, Color = color };
			item.Points.Add(point);
			return AddItem(item, tag);
		}

		public ISceneItem AddMarker(Point point, MarkShape shape, double size, Brush brush, object tag) =>
			AddMark(point, shape, size, brush?.Color ?? Colors.Black, tag);

		/// <summary>Marks at the points drawn with the arrow and mark patterns added before (by index).</summary>
		public ISceneItem AddMark(IEnumerable<Point> points, double size, int arrowIndex, int markIndex, object tag)
		{
			var item = new MarkItem { Size = size, ArrowIndex = arrowIndex, MarkIndex = markIndex };
			item.Points.AddRange(points);
			if (markIndex >= 0 && markIndex < markPatterns.Count)
				item.Color = markPatterns[markIndex].Color;
			return AddItem(item, tag);
		}

		readonly List<ArrowPattern> arrowPatterns = new List<ArrowPattern>();
		readonly List<MarkPattern> markPatterns = new List<MarkPattern>();

		public void AddArrow(ArrowPattern pattern) => arrowPatterns.Add(pattern);

		public void AddMark(MarkPattern pattern) => markPatterns.Add(pattern);

		/// <summary>Index of the last arrow pattern added.</summary>
		public int ArrowIndex() => arrowPatterns.Count - 1;

		/// <summary>Index of the last mark pattern added.</summary>
		public int MarkIndex() => markPatterns.Count - 1;

		/// <summary>Inserts a scene (or another item) with a scale, a rotation in degrees and an origin.</summary>
		public ISceneItem AddBlockInsert(object content, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "")
		{
			var item = new BlockInsert { Scene = content as Scene2D, Content = content, Scale = scale, Rotation = rotation, Origin = origin };
			return AddItem(item, tag, name, toolTip);
		}

		public ISceneItem AddScene(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem AddSubScene(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem Insert(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem AddChild(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem AddScene2DItem(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem Copy(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		public ISceneItem Add(object content, double scale = 1.0, double rotation = 0.0, Point origin = default(Point), string name = "", object tagObject = null, string toolTip = "") =>
			AddBlockInsert(content, scale, rotation, origin, name, tagObject, toolTip);

		public ISceneItem Add(object content, Point origin, object tagObject) => AddBlockInsert(content, 1.0, 0.0, origin, string.Empty, tagObject);

		public ISceneItem AddItem2D(object content, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(content, scale, rotation, origin, name, tag, toolTip);

		/// <summary>Inserts a scene whose size does not follow the zoom (a negative scale is relative to the paper).</summary>
		public ISceneItem AddShapeInsert(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "") =>
			AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);

		/// <summary>Inserts a scene mirrored upside down (for scenes built with Y pointing down).</summary>
		public ISceneItem AddSceneItemFlipped(Scene2D scene, double scale, double rotation, Point origin, string name = "", object tag = null, string toolTip = "")
		{
			var item = (BlockInsert)AddBlockInsert(scene, scale, rotation, origin, name, tag, toolTip);
			item.Flipped = true;
			return item;
		}

		/// <summary>Places the scenes one after the other, each shifted by the extent of the ones before plus a gap.</summary>
		public void AddBlockInsertStack(IEnumerable<Scene2D> scenes, double rotation = 0.0, Point origin = default(Point), double gap = 0.0,
			BlockInsertStack.Orientation orientation = BlockInsertStack.Orientation.Vertical)
		{
			double shift = 0.0;
			foreach (var scene in scenes)
			{
				if (scene == null)
					continue;
				var bounds = scene.Bounds;
				if (bounds.IsEmpty)
					bounds = new Rect(0, 0, 0, 0);
				if (orientation == BlockInsertStack.Orientation.Horizontal)
				{
					AddBlockInsert(scene, 1.0, rotation, new Point(origin.X + shift - bounds.Left, origin.Y));
					shift += bounds.Width + System.Math.Abs(gap);
				}
				else
				{
					AddBlockInsert(scene, 1.0, rotation, new Point(origin.X, origin.Y - shift - bounds.Top));
					shift += bounds.Height + System.Math.Abs(gap);
				}
			}
		}

		/// <summary>Places a grid of scenes (rows top-down, columns left to right); each column is as wide and each row as high as its largest scene, plus the gap.</summary>
		public void AddBlockInsertGrid(Scene2D[,] grid, double rotation, Point origin, double gap, object tag)
		{
			int rows = grid.GetLength(0), cols = grid.GetLength(1);
			var widths = new double[cols];
			var heights = new double[rows];
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
				{
					var b = grid[r, c]?.Bounds ?? Rect.Empty;
					if (b.IsEmpty)
						continue;
					widths[c] = System.Math.Max(widths[c], b.Width);
					heights[r] = System.Math.Max(heights[r], b.Height);
				}
			double g = System.Math.Abs(gap), y = origin.Y;
			for (int r = 0; r < rows; r++)
			{
				double x = origin.X;
				for (int c = 0; c < cols; c++)
				{
					var scene = grid[r, c];
					if (scene != null)
					{
						var b = scene.Bounds;
						var at = b.IsEmpty ? new Point(x, y) : new Point(x - b.Left, y - b.Bottom);
						AddBlockInsert(scene, 1.0, rotation, at, string.Empty, tag);
					}
					x += widths[c] + g;
				}
				y -= heights[r] + g;
			}
		}

		/// <summary>Chains of dimensions: each array of points is one level, the levels stepping away by levelDistance.</summary>
		public ISceneItem AddDimMultiLevel(IEnumerable<Point[]> levels, Point position, double offset, double angle, double levelDistance, DimPattern pattern, object tag = null)
		{
			var item = new DimMultiLevel { Position = position, Offset = offset, Angle = angle, LevelDistance = levelDistance, Pattern = pattern };
			item.DimMulti.AddRange(levels.Where(l => l != null));
			return AddItem(item, tag);
		}

		public ISceneItem AddDimRadius(Point center, Point onArc, double offset, DimAlign align, DimPattern pattern, object tag = null)
		{
			var item = new DimMultiLevel { Position = center, Offset = offset, Align = align, Pattern = pattern };
			item.DimMulti.Add(new[] { center, onArc });
			return AddItem(item, tag);
		}

		public ISceneItem AddDimDiameter(object arc, double angle, double offset, DimAlign align, DimPattern pattern, object tag = null)
		{
			var item = new DimMultiLevel { Geometry = arc, Angle = angle, Offset = offset, Align = align, Pattern = pattern };
			return AddItem(item, tag);
		}
	}
}
