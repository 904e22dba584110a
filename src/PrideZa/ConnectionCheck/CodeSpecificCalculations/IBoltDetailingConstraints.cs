using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// Design-code-specific detailing limits used when checking bolts in a connection; each design
	/// code supplies its own implementation.
	/// </summary>
	public interface IBoltDetailingConstraints
	{

		double GetMinimumBolt2EdgeDistance(IBoltDetailingData boltDetailingData);

		/// <summary>
		/// Returns minimum distance between bolt and plate edge in direction perpendicular to shear force.
		/// </summary>
		/// <param name="boltDetailingData">Bolt data</param>
		/// <param name="plate">Plate in question</param>
		/// <param name="usePerpendicularShearForceDirection">True: return minimal bolt-edge distance in perpendicular direction (in direction of shear).
		///                                                   False: return minimal bolt to edge distance direction parallel to shear force. </param>
		/// <returns>Required distance.</returns>
		double GetMinimumBolt2EdgeDistanceConsideringShearDirection(IBoltDetailingData boltDetailingData, IOpenPlate plate, bool usePerpendicularShearForceDirection);

		double GetMinimumPlateThicknessForBolts();

		/// <summary>
		/// Upper plate thickness bound tied to ductility, evaluated for one plate and the connector
		/// passing through it.
		/// </summary>
		double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector);

		/// <summary>
		/// Coefficient and diameter form the minimum bolt-to-bolt spacing as a pair, so both must
		/// come from the same bolt data.
		/// </summary>
		double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData);

		double GetBolt2BoltSpacingDiameter(IBoltDetailingData boltDetailingData);
	}

}
