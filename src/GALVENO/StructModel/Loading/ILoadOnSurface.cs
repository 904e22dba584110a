namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load on a surface of the structural model: its force components and the geometry it acts on.
	/// </summary>
	public interface ILoadOnSurface
	{
		double Fx { get; }

		double Fy { get; }

		double Fz { get; }

		/// <summary>The surface (a model item) the load acts on.</summary>
		object ReferencedGeometry { get; }
	}
}
