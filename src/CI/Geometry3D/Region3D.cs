using System;
using System.Collections.Generic;
using CI.Geometry2D;

namespace CI.Geometry3D
{
	/// <summary>A planar region in 3D: an outline and openings.</summary>
	[Serializable]
	public class Region3D : IRegion3D
	{
		private readonly List<IPolyLine3D> openings = new List<IPolyLine3D>();

		public Region3D()
		{
		}

		public Region3D(IPolyLine3D outline)
		{
			Outline = outline;
		}

		/// <summary>The 2D <paramref name="region"/> laid in the XY plane.</summary>
		public Region3D(IRegion2D region)
		{
			Outline = GeomOperation.ConvertTo3D(region.Outline);
			foreach (IPolyLine2D opening in region.Openings)
			{
				openings.Add(GeomOperation.ConvertTo3D(opening));
			}
		}

		public IPolyLine3D Outline { get; set; }

		public IList<IPolyLine3D> Openings => openings;

		/// <summary>The local coordinate system of the region.</summary>
		public IMatrix44 LCS { get; set; }

		public void AddOpening(IPolyLine3D opening)
		{
			openings.Add(opening);
		}
	}
}
