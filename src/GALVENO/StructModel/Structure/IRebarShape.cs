namespace GALVENO.StructModel.Structure
{
	/// <summary>The shape of a bar: its line with the hooks at its two ends.</summary>
	public interface IRebarShape
	{
		int Id { get; }

		/// <summary>The hook at the start of the bar, or null.</summary>
		IRebarHookBase StartBend { get; }

		/// <summary>The hook at the end of the bar, or null.</summary>
		IRebarHookBase EndBend { get; }
	}
}
