using System;
using System.Collections.Generic;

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

		public IPolyLine3D Outline { get; set; }

		public IList<IPolyLine3D> Openings => openings;

		public void AddOpening(IPolyLine3D opening)
		{
			openings.Add(opening);
		}
	}
}
