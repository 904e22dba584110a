namespace GALVENO.StructModel.Structure
{
	/// <summary>A support at a point; every direction is free until set.</summary>
	public class PointSupportNode : ISupportGeneral
	{
		public SupportTypeInDirrection SupportTypeX { get; set; }
		public SupportTypeInDirrection SupportTypeY { get; set; }
		public SupportTypeInDirrection SupportTypeZ { get; set; }
		public SupportTypeInDirrection SupportTypeRX { get; set; }
		public SupportTypeInDirrection SupportTypeRY { get; set; }
		public SupportTypeInDirrection SupportTypeRZ { get; set; }

		public bool Y => SupportTypeY != SupportTypeInDirrection.Free;

		public bool Rx => SupportTypeRX != SupportTypeInDirrection.Free;
	}
}
