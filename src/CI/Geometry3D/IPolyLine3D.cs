using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A chain of 3D segments, each starting where the previous one ends.</summary>
	public interface IPolyLine3D : IEnumerable<ISegment3D>
	{
		IList<ISegment3D> Segments { get; }

		int Count { get; }

		ISegment3D this[int index] { get; }

		void Add(ISegment3D segment);
	}
}
