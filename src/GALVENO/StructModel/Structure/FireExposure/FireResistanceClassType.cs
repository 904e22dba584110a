namespace GALVENO.StructModel.Structure.FireExposure
{
	/// <summary>
	/// Fire resistance classes (R: load-bearing capacity, by minutes).
	/// </summary>
	public enum FireResistanceClassType
	{
		R60,
	}
}
