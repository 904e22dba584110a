/*
 * Pairs a base plate with its anchoring under the common operation header.
 */
namespace SyneLin.Connections
{
	public interface IBasePlateAnchoring
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		Model.IPlate BasePlate { get; }

		IAnchoring Anchoring { get; }
	}
}
