namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A pin of the library: a bolt-like rod through the holes of the joined plates, with an
	/// optional cap.
	/// </summary>
	public interface IPin
	{
		double Diameter { get; set; }

		double HoleDiameter { get; set; }

		bool HasPinCap { get; set; }

		double PinCapDiameter { get; set; }

		double PinCapThickness { get; set; }

		/// <summary>The material of the pin.</summary>
		IMaterial PinMaterial { get; set; }

		/// <summary>True for a pin of the default library; such a pin is not edited.</summary>
		bool IsDefaultPin { get; }
	}
}
