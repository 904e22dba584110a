/*
 * Read-only data for a member added to a connection. It has the operation header (OperationId,
 * Imported, Name, IsActive), section and placement numbers, and a Loc* group that ties the member
 * to an existing beam, plate or plate edge. It also carries a weld and a custom region. Nothing in
 * the contract checks these values against each other, so keeping them consistent is left to the
 * implementation.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.GeometricItems;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public partial interface IAddedMemberParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		string OriginalModelId { get; }

		string CrossSectionType { get; }

		double AngleAlpha { get; }

		double AngleBeta { get; }

		double InsertPtX { get; }

		double InsertPtY { get; }

		double InsertPtZ { get; }

		double EccentricityBeginX { get; }

		double EccentricityBeginY { get; }

		double EccentricityBeginZ { get; }

		double Length { get; }

		double RotationRx { get; }

		bool MirrorZ { get; }

		bool MirrorY { get; }

		/// <summary>
		/// The Loc* values, PlateEdgeInx and AddedMemberPlateIndex are independent getters, and no
		/// index is checked against any range here.
		/// </summary>
		MemberRelatedTo LocRelatedTo { get; }

		int AddedMemberPlateIndex { get; }

		double AddedMemberLen1 { get; }

		double AddedMemberLen2 { get; }

		IConnectedBeam LocMember { get; }

		IConnectionPart LocPlate { get; }

		ConnectionPartType LocType { get; }

		PositionCode LocLocation { get; }

		int PlateEdgeInx { get; }

		double LocXposition { get; }

		double LocYposition { get; }

		double LocPitch { get; }

		double LocRotation { get; }

		AddedMemberType AddedMemberType { get; }

		IWeldDataParam Weld { get; }

		GeometricItems.Region CustomGeometry { get; }

		/// <summary>
		/// A flat sequence of numbers whose length and order the interface does not fix. As an
		/// IEnumerable, it may be evaluated again each time it is walked.
		/// </summary>
		IEnumerable<double> CoordSystem { get; }

		DefineBy DefineBy { get; }

		PlacementDefinitionType PlacementDefinition { get; }

		double DirVectX { get; }

		double DirVectY { get; }

		double DirVectZ { get; }

		double InsertPointOnRefLine { get; }

		/// <summary>
		/// The local Y and Z axes come as separate components, and nothing here requires them to be
		/// orthogonal or normalised.
		/// </summary>
		double LCSYVectX { get; }

		double LCSYVectY { get; }

		double LCSYVectZ { get; }

		double LCSZVectX { get; }

		double LCSZVectY { get; }

		double LCSZVectZ { get; }
	}
}
