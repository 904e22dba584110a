using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// What the anchorage calculation chain reads of one anchor result to decide which checks apply:
	/// the anchor kind, how the base plate bears on the concrete, how shear passes into it and the
	/// anchor forces.
	/// </summary>
	public interface IAnchorCheckResData
	{
		AnchorType AnchorType { get; }

		BasePlateContactType BasePlateContactType { get; }

		ShearForceTransferMethods ShearForceTransfer { get; }

		double BoltTensionForce { get; }

		double BoltShearForce { get; }

		double BoltMomentForce { get; }
	}
}
