namespace GALVENO.StructModel.Structure
{
	/// <summary>Marks a span the program made itself, not one the user defined.</summary>
	public interface ISpanGenerated : ISpan
	{
	}
}
