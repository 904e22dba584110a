using System.Windows;
using CI.Geometry2D;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cross-section of the structural model: its components (a region of one material each)
	/// and its characteristics.
	/// </summary>
	public interface ICrossSection
	{
		/// <summary>
		/// Id of the cross-section in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Name of the cross-section.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Description of the cross-section.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Kind of the cross-section.
		/// </summary>
		CrossSectionType CrossSectionType { get; set; }

		/// <summary>
		/// Kind of the cross-section (the same value as <see cref="CrossSectionType"/>).
		/// </summary>
		CrossSectionType TypeOfCrossSection { get; }

		/// <summary>
		/// Sets the kind of the cross-section.
		/// </summary>
		void SetCrossSectionType(CrossSectionType crossSectionType);

		/// <summary>
		/// Components of the cross-section.
		/// </summary>
		CssComponentCollection Components { get; }

		/// <summary>
		/// Characteristics (area, moments of inertia ...) of the cross-section.
		/// </summary>
		ICssCharacteristics CssCharact { get; }

		/// <summary>
		/// Bounding rectangle of the cross-section.
		/// </summary>
		Rect Bounds { get; }

		/// <summary>
		/// Stress points of the section with their stress coefficients (null when none were made).
		/// </summary>
		System.Collections.Generic.IList<GALVENO.StructModel.Libraries.CrossSection.Fibres.ICssFibre> Fibres { get; }

		/// <summary>
		/// The section this one is derived from (null for a standalone section).
		/// </summary>
		ICrossSection ParentRef { get; }

		/// <summary>
		/// Id of the library (MPRL) table the section comes from (empty when it is not from a library).
		/// </summary>
		System.Guid MprlTableID { get; }

		/// <summary>
		/// How the section is made.
		/// </summary>
		FabricationType ManufacturingType { get; set; }

		/// <summary>
		/// Angle (radians) the section is turned by about the member axis, on top of the angle of its
		/// principal axes.
		/// </summary>
		double CrossSectionRotation { get; }

		/// <summary>
		/// Reports the component (and the opening of its region, -1 for none) the user selected in an
		/// editor of the section, to those listening for the selection.
		/// </summary>
		void ActualSelectedComponentEvent(int componentIndex, int openingIndex);
	}
}
