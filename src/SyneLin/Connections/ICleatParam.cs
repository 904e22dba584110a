/*
 * Read-only parameters for a cleat linking one or two members, or a plate, to another member or
 * plate. Much of the first-leg data has a second counterpart: ConnectedMember2, RemainingPart2,
 * Weld2, Anchoring2 and Fastening2. These sit beside single profile, length, position, notch and
 * offset values.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public interface ICleatParam
	{
		double Thickness { get; }

		string PlateMaterialName { get; }

		IList<Data.PlateEditor.PlateEditorData> ShapeData { get; }

		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		IConnectedBeam ConnectedMember { get; }

		IPlate ConnectedPlate { get; }

		IConnectedBeam ConnectedMember2 { get; }

		AddedMemberPartCode RemainingPart { get; }

		AddedMemberPartCode RemainingPart2 { get; }

		IConnectionPart ConnectedMemberPart { get; }

		IConnectionPart ConnectedMember2Part { get; }

		IConnectedBeam ConnectedToMember { get; }

		IPlate ConnectedToPlate { get; }

		string ProfileName { get; }

		bool ProfileConversely { get; }

		double Length { get; }

		double Shift { get; }

		PositionCode Position { get; }

		CleatConnectionType ConnectionType { get; }

		bool CreateNotch { get; }

		double NotchOffset { get; }

		IWeldDataParam Weld { get; }

		IWeldDataParam Weld2 { get; }

		IAnchoring Anchoring { get; }

		IFastening Fastening { get; }

		/// <summary>
		/// Declared beside the second anchoring and fastening, and the interface does not stop both
		/// sets from holding values when this flag is set.
		/// </summary>
		bool SameBoltsOnLegs { get; }

		IAnchoring Anchoring2 { get; }

		IFastening Fastening2 { get; }

		double Offset { get; }

		bool BehindMemberPlate { get; }

		OpenModel.Parameters.PositionRelatedTo PositionRelatedTo { get; }

		double OffsetTop { get; }
	}
}
