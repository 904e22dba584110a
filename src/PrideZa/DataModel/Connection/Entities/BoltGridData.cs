using PrideZa.DataModel.Connection.ComplexTypes;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Connection.Fasteners;

namespace PrideZa.DataModel.Connection.Entities
{
	/// <summary>
	/// Represents a bolt grid (volume) such as standard grid or end plate bolt grid.
	/// </summary>
	public record BoltGridData : Entity
	{
		/// <summary>
		/// Represents grid reference such as Axios of StandardDesignedOnce types.
		/// </summary>
		public BoltAssembly BoltAssembly { get => GetRef<BoltAssembly>(); init => SetRef(value); }

		/// <summary>
		/// Represents positions of the bolt in the elementary grid for the given Face Category.
		/// </summary>
		public required GridPositions TopLayers { get; init; }

		/// <summary>
		/// Represents positions of the bolt in the elementary grid for the given Face Category.
		/// </summary>
		public required GridPositions LeftLayers { get; init; }

		/// <summary>
		/// Represents positions of the bolt in the elementary grid for the given Face Category.
		/// </summary>
		public required GridPositions BottomLayers { get; init; }

		/// <summary>
		/// Represents positions of the bolt in the elementary grid for the given Face Category.
		/// </summary>
		public required GridPositions RightLayers { get; init; }

		/// <summary>
		/// Shear plane is located in thread.
		/// </summary>
		public bool ShearPlaneInThread { get; init; }

		/// <summary>
		/// Where are the bolts located.
		/// </summary>
		public required BoltShearTransfer ShearForceTransfer { get; init; }
	}
}
