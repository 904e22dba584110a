using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel.Strategy;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// A line load of a 3D scene: the load as input, the parts of it to draw, and how its arrows are
	/// scaled (largest force, scale, largest arrow, arrow spacing) and coloured.
	/// </summary>
	public class LoadInLineVMBase3D : ElementBase
	{
		public LoadInLineVMBase3D(LineLoadImpulse3D originalData, IList<LineLoadImpulse3D> dataToShow, double maxLineForce, ItemOrigin origin, bool inLcs, double scale, double largestArrowSize, double arrowDistances, PointStrategy.ColorType colorType)
		{
			this.OriginalData = originalData;
			this.DataToShow = dataToShow;
			this.MaxLineForce = maxLineForce;
			this.Origin = origin;
			this.InLcs = inLcs;
			this.Scale = scale;
			this.LargestArrowSize = largestArrowSize;
			this.ArrowDistances = arrowDistances;
			this.ColorType = colorType;
		}

		public LineLoadImpulse3D OriginalData { get; }

		public IList<LineLoadImpulse3D> DataToShow { get; }

		public double MaxLineForce { get; }

		public ItemOrigin Origin { get; }

		public bool InLcs { get; }

		public double Scale { get; }

		public double LargestArrowSize { get; }

		public double ArrowDistances { get; }

		public PointStrategy.ColorType ColorType { get; }
	}
}
