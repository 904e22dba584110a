/*
 * Read-only data for a concrete block: the operation header, concrete name, offset as NumberGroups
 * and height. It also holds shear transfer details (shear iron section, length, 2D position and
 * rotation) and the base plate contact with its thickness.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
	public interface IConcreteBlockParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		string MatConcreteName { get; }

		OpenModel.Parameters.NumberGroups FoundationBlockOffset { get; }

		double FoundationBlockHeight { get; }

		ShearForceTransferMethods ShearForceTransfer { get; }

		string ShearIronCssName { get; }

		double ShearIronLength { get; }

		System.Windows.Point ShearIronPosition { get; }

		double ShearIronRotation { get; }

		BasePlateContactType BasePlateContact { get; }

		double BasePlateContactThickness { get; }
	}
}
