/*
 * Read-only parameters for an end plate on flanges: related member or plate, two members, welds,
 * anchoring, fastening, notch, backing plate, sizing and shape. It also covers stiffeners and a
 * second sizing group for the beam end plate. The operation header is declared midway, which does
 * not affect implementers.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public interface IEndPlateOnFlangesParam
	{
		IConnectedBeam RelatedMember { get; }

		IPlate RelatedPlate { get; }
		IConnectedBeam Member1 { get; }

		IConnectedBeam Member2 { get; }

		bool IsWeld { get; }

		/// <summary>
		/// Three separate welds: to the member, to the member flanges and to the plate.
		/// </summary>
		IWeldDataParam MemberWeld { get; }

		IWeldDataParam MemberFlangesWeld { get; }

		IWeldDataParam PlateWeld { get; }

		IAnchoring Anchoring { get; }

		IFastening Fastening { get; }

		bool CreateNotch { get; }

		double NotchOffset { get; }

		AddedMemberPartCode RemainingPart1 { get; }

		/// <summary>
		/// The backing plate thickness and offsets stay in the contract whatever IsBackingPlate
		/// returns.
		/// </summary>
		bool IsBackingPlate { get; }

		double BackingPlateThickness { get; }

		double BackingPlateOffset { get; }

		double BackingPlateOffsetTop { get; }

		double BackingPlateOffsetBottom { get; }

		ConnectionType ConnectionType { get; }

		PlateSizeMethodTypes PlateSizeMethod { get; }

		double OffsetTop { get; }

		double OffsetBottom { get; }

		double OffsetLeft { get; }

		double OffsetRight { get; }

		double OuterRadius { get; }

		double InnerRadius { get; }

		double HorizontalShift { get; }

		double HeightOfWeldedEp { get; }

		double WidthOfWeldedEp { get; }

		double Thickness { get; }

		string PlateMaterialName { get; }

		IList<PlateEditorData> ShapeData { get; }

		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		EndPlateStiffener StiffenerType { get; }

		string StiffenerMaterialName { get; }

		double StiffenerThickness { get; }

		double StiffenerChamferSize { get; }

		bool StiffenerChamferCorners { get; }

		bool HeightAutomatic { get; }

		IWeldDataParam StiffenerWeld { get; }

		/// <summary>
		/// A second sizing group for the beam end plate, parallel to PlateSizeMethod, the offsets
		/// and HeightAutomatic above. Nothing in the interface ties the two groups together.
		/// </summary>
		PlateSizeMethodTypes BeamPlateSize { get; }

		double BeamEndPlateOffsetTop { get; }

		double BeamEndPlateOffsetBottom { get; }

		double BeamEndPlateOffsetLeft { get; }

		double BeamEndPlateOffsetRight { get; }

		bool BeamPlateHeightAutomatic { get; }

		double BeamEndPlateThickness { get; }
	}
}
