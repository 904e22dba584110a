namespace GALVENO.StructModel.Structure
{
	/// <summary>What the eccentricities of a 1D element are measured from.</summary>
	public enum EccentricityReference
	{
	}
}
