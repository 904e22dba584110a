using System.Collections.Generic;
using System.Windows.Media;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// A linear dimension line of a scene: one or more chains of points, each measured along the X
	/// axis of its LCS and drawn on the side its Y axis points to (the other side when OppositeSide).
	/// Sizes are in model units; callers multiply the defaults by the scale of their model.
	/// </summary>
	public class DimLineLinearVM : ElementBase
	{
		/// <summary>Distance of the dimension line from the measured points at scale 1.</summary>
		public const double DefaultDimensionPosition = 0.08;

		/// <summary>Arrow size at scale 1.</summary>
		public const double DefaultArrowSize = 0.02;

		/// <summary>Gap between a measured point and its extension line at scale 1.</summary>
		public const double DefaultExtensionLineOffset = 0.01;

		/// <summary>Text height at scale 1.</summary>
		public const double DefaultTextHeight = 0.03;

		public DimLineLinearVM(IList<IList<IPoint3D>> points)
		{
			this.Points = points;
		}

		/// <summary>The measured chains; each inner list is one chain of the line.</summary>
		public IList<IList<IPoint3D>> Points { get; }

		/// <summary>The system the points are measured in: X measures, Y gives the side.</summary>
		public IMatrix44 LCS { get; set; }

		/// <summary>The placement of a single line drawn at a given origin.</summary>
		public IMatrix44 Position { get; set; }

		/// <summary>Draws the line on the side opposite the LCS Y axis.</summary>
		public bool OppositeSide { get; set; }

		/// <summary>Points the line and its text keep clear of.</summary>
		public IList<IPoint3D> CollisionPoints { get; set; }

		public double DimensionPosition { get; set; } = DefaultDimensionPosition;

		public double ArrowSize { get; set; } = DefaultArrowSize;

		public double ExtensionLineOffset { get; set; } = DefaultExtensionLineOffset;

		public double TextHeight { get; set; } = DefaultTextHeight;

		public bool IsTextVisible { get; set; } = true;

		public Color Color { get; set; } = Colors.Black;

		public double LineWidth { get; set; } = 1.0;

		/// <summary>Formats the measured lengths; Name, when set, is shown in their place.</summary>
		public StraightConverter UnitConverter { get; set; }

		/// <summary>
		/// The distance between two rows of dimension lines at the given scale: the line's position
		/// plus the height of its text, so that rows moved by it do not overlap.
		/// </summary>
		public static double GetOffsetOfLayer(double scale)
		{
			return (DefaultDimensionPosition + DefaultTextHeight) * scale;
		}
	}
}
