using System;

namespace CI.Geometry2D
{
	/// <summary>A rolled T section, its bounding box centred on the origin: flange on top along X, web below along Y.
	/// The outline starts at the web root under the flange and its sixth segment ends at the web tip, as the
	/// section classifier reads them.</summary>
	[Serializable]
	public class CssSteelShapeTrec : Region2D
	{
		public double Height { get; set; }

		public double Width { get; set; }

		/// <summary>Flange thickness.</summary>
		public double Tf { get; set; }

		/// <summary>Web thickness.</summary>
		public double Tw { get; set; }

		public override IPolyLine2D Outline
		{
			get
			{
				double b = Width / 2, h = Height / 2, w = Tw / 2, f = h - Tf;
				return new OutlineBuilder(w, f).Line(b, f).Line(b, h).Line(-b, h).Line(-b, f).Line(-w, f).Line(-w, -h).Line(w, -h).Close();
			}
		}
	}
}
