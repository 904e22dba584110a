using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A component of a cross-section: a region of one material, built in a phase.
	/// </summary>
	public class CssComponent : CI.DataModel.ElementBase, ICssComponent
	{
		public CssComponent()
		{
		}

		public CssComponent(IRegion2D geometry, IMaterial material)
		{
			Geometry = geometry;
			Material = material;
		}

		public IRegion2D Geometry { get; set; }

		public IRegion2D Shape => Geometry;

		public IMaterial Material { get; set; }

		/// <summary>
		/// Construction phase in which the component acts.
		/// </summary>
		public int Phase { get; set; }
	}
}
