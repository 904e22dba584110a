namespace GALVENO.StructModel.Structure
{
	/// <summary>The cardinal point of the cross-section a 1D element's axis passes through.</summary>
	public enum CardinalPoints
	{
	}
}
