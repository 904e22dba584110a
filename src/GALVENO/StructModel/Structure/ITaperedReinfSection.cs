namespace GALVENO.StructModel.Structure
{
	/// <summary>A reinforced section of a tapered member: its section changes along the member.</summary>
	public interface ITaperedReinfSection
	{
	}
}
