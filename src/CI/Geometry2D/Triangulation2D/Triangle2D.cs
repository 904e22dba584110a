namespace CI.Geometry2D.Triangulation2D
{
	/// <summary>A triangle given by the indices of its three corners in a point list.</summary>
	public struct Triangle2D
	{
		public Triangle2D(int p1, int p2, int p3)
		{
			P1 = p1;
			P2 = p2;
			P3 = p3;
		}

		public int P1 { get; }

		public int P2 { get; }

		public int P3 { get; }
	}
}
