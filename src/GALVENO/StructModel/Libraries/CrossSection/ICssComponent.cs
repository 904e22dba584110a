using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// One component of a cross-section: a region of one material.
	/// </summary>
	public interface ICssComponent
	{
		/// <summary>
		/// Id of the component within its cross-section.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Region of the component.
		/// </summary>
		IRegion2D Geometry { get; set; }

		/// <summary>The same as <see cref="Geometry"/>.</summary>
		IRegion2D Shape { get; }

		/// <summary>
		/// Material of the component.
		/// </summary>
		IMaterial Material { get; set; }

		/// <summary>
		/// Construction phase in which the component acts.
		/// </summary>
		int Phase { get; }
	}
}
