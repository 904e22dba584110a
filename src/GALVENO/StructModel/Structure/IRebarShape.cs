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

		/// <summary>
		/// The point the shape is placed at; it is moved (in place) with the shape when the shape is
		/// taken into another coordinate system.
		/// </summary>
		IRebarPoint3D GetRebarPointPosition();
	}
}
