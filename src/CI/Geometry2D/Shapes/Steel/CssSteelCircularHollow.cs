using System;
using System.Collections.Generic;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>A circular hollow section centred on the origin.</summary>
	[Serializable]
	public class CssSteelCircularHollow : Region2D
	{
		/// <summary>Outer radius.</summary>
		public double Radius { get; set; }

		/// <summary>Wall thickness.</summary>
		public double Thickness { get; set; }

		public override IPolyLine2D Outline => OutlineBuilder.Circle(0, 0, Radius);

		public override IList<IPolyLine2D> Openings => Thickness > 0 && Thickness < Radius ? new List<IPolyLine2D> { OutlineBuilder.Circle(0, 0, Radius - Thickness) } : new List<IPolyLine2D>();
	}
}
