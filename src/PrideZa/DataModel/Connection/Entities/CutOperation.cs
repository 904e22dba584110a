using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Entities
{
	/// <summary>
	/// Represents a cut operation in a connection.
	/// </summary>
	public record CutOperation : Operation
	{
		/// <summary>
		/// Member to be cut
		/// </summary>
		public new Member? Member { get => GetRefNullable<Member>(); init => SetRef(value); }

		/// <summary>
		/// Cut by
		/// </summary>
		public OperationTarget? CutBy { get => GetRefNullable<OperationTarget>(); init => SetRef(value); }

		/// <summary>
		/// Defines how should the element be cut by the cutting tool.
		/// </summary>
		public CuttingMethod CuttingMethod { get; init; }

		/// <summary>
		/// Should the member be extended by the cutting 
		/// </summary>
		public bool ExtendMember { get; init; }

		/// <summary>
		/// Defines how should the element be cut by the cutting tool.
		/// </summary>
		public CuttingPlane CuttingPlane { get; init; }

		/// <summary>
		/// Defines how should the element be cut by the cutting tool. 
		/// </summary>
		public CuttingDirection Direction { get; init; }

		/// <summary>
		/// Defines the offset of the cut.
		/// </summary>
		public double Offset { get; init; }

		/// <summary>
		/// Defines the welding between web plate of the cross-section being cut and the cutting plate.
		/// </summary>
		public WeldData? WebsWeld { get => GetRefNullable<WeldData>(); init => SetRef(value); }

		/// <summary>
		/// Defines the welding between flanges plates of the cross-section being cut and the cutting plate. 
		/// </summary>
		public WeldData? FlangesWeld { get => GetRefNullable<WeldData>(); init => SetRef(value); }
	}
}
