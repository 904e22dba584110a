using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D element: one segment of a member with its cross-section.
	/// </summary>
	public interface IElement1D : CI.DataModel.IModelItem
	{
		/// <summary>
		/// Id of the element in the model.
		/// </summary>
		int Id { get; set; }

		/// <summary>
		/// Segment of the member axis the element lies on.
		/// </summary>
		ISegment3D Segment { get; }

		/// <summary>
		/// Cross-section at the start of the element.
		/// </summary>
		ICrossSection CrossSectionBegin { get; }

		/// <summary>
		/// Cross-section at the end of the element.
		/// </summary>
		ICrossSection CrossSectionEnd { get; }

		/// <summary>
		/// Rotation of the cross-section about the element axis.
		/// </summary>
		double RotationRx { get; }

		/// <summary>
		/// Rotation of the element about its local y axis.
		/// </summary>
		double RotationY { get; }

		/// <summary>
		/// Rotation of the element about its local z axis.
		/// </summary>
		double RotationZ { get; }

		/// <summary>
		/// Eccentricity of the element at its start, along the local x axis.
		/// </summary>
		double EccentricityBeginX { get; }

		/// <summary>
		/// Eccentricity of the element at its start, along the local y axis.
		/// </summary>
		double EccentricityBeginY { get; }

		/// <summary>
		/// Eccentricity of the element at its start, along the local z axis.
		/// </summary>
		double EccentricityBeginZ { get; }

		/// <summary>
		/// Eccentricity of the element at its end, along the local x axis.
		/// </summary>
		double EccentricityEndX { get; }

		/// <summary>
		/// Eccentricity of the element at its end, along the local y axis.
		/// </summary>
		double EccentricityEndY { get; }

		/// <summary>
		/// Eccentricity of the element at its end, along the local z axis.
		/// </summary>
		double EccentricityEndZ { get; }

		/// <summary>
		/// The cardinal point of the cross-section the element axis passes through.
		/// </summary>
		CardinalPoints CardinalPoints { get; set; }

		/// <summary>
		/// Sets what the eccentricities of the element are measured from.
		/// </summary>
		void SetEccentricityReference(EccentricityReference eccentricityReference);

		/// <summary>
		/// Sets the cross-section of the element at its begin and at its end.
		/// </summary>
		void SetCrossSection(ICrossSection crossSection);
	}
}
