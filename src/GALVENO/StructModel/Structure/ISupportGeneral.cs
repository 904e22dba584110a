namespace GALVENO.StructModel.Structure
{
	/// <summary>A support given by its restraint in each of the six directions.</summary>
	public interface ISupportGeneral
	{
		SupportTypeInDirrection SupportTypeX { get; set; }
		SupportTypeInDirrection SupportTypeY { get; set; }
		SupportTypeInDirrection SupportTypeZ { get; set; }
		SupportTypeInDirrection SupportTypeRX { get; set; }
		SupportTypeInDirrection SupportTypeRY { get; set; }
		SupportTypeInDirrection SupportTypeRZ { get; set; }

		/// <summary>True when the displacement along Y is restrained.</summary>
		bool Y { get; }

		/// <summary>True when the rotation about X is restrained.</summary>
		bool Rx { get; }
	}
}
