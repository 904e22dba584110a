using PrideZa.DataModel.Connection.ComplexTypes;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Entities
{
	/// <summary>
	/// Represents a EndPlate operation in the connection.
	/// </summary>
	public record EndPlateOperation : Operation
	{
		/// <summary>
		/// First member involved in the operation (often beam)
		/// </summary>
		public new Member? Member1 { get => GetRefNullable<Member>(); init => SetRef(value); }

		/// <summary>
		/// Second member involved in the operation (often column)
		/// </summary>
		public new Member? Member2 { get => GetRefNullable<Member>(); init => SetRef(value); }

		/// <summary>
		/// Column/Mullion/Brace or None.
		/// </summary>
		public OperationTarget? RelatedTo { get => GetRefNullable<OperationTarget>(); init => SetRef(value); }

		/// <summary>
		/// End Plate  
		/// </summary>
		public new PlateData PlateData { get => GetRef<PlateData>(); init => SetRef(value); }

		/// <summary>
		/// Extended/Flushed Hole/Extended One side/End plate Type.
		/// </summary>
		public ConnectionType ConnectionType { get; init; }

		/// <summary>
		/// EndPlateOriginDimension.
		/// </summary>
		public OriginDimensions OriginDimensions { get; init; }

		/// <summary>
		/// OriginTopMargin
		/// </summary>
		public double Top { get; init; }

		/// <summary>
		/// OriginLeftMargin
		/// </summary>
		public double Left { get; init; }

		/// <summary>
		/// OriginBottomMargin
		/// </summary>
		public double Bottom { get; init; }

		/// <summary>
		/// OriginRightMargin
		/// </summary>
		public double Right { get; init; }

		/// <summary>
		/// Backingplate
		/// </summary>
		public bool BackingPlate { get; init; }

		/// <summary>
		/// Notch for flanges on web plate of the secondary beam supported by the primary one.
		/// </summary>
		public bool Notch { get; init; }

		/// <summary>
		/// Defines the offset of notch.
		/// </summary>
		public double NotchOffset { get; init; }

		/// <summary>
		/// GridData
		/// </summary>
		public BoltGridData BoltGrid { get => GetRef<BoltGridData>(); init => SetRef(value); }

		/// <summary>
		/// WebsWeld
		/// </summary>
		public WeldData? WebsWeld { get => GetRefNullable<WeldData>(); init => SetRef(value); }

		/// <summary>
		/// FlangesWeld
		/// </summary>
		public WeldData? FlangesWeld { get => GetRefNullable<WeldData>(); init => SetRef(value); }

		/// <summary>
		/// WebStiffenerWeld
		/// </summary>
		public WeldData? PlateWeld { get => GetRefNullable<WeldData>(); init => SetRef(value); }
	}
}
