namespace SyneLin.Service.Steel.Calculations
{
	/// <summary>
	/// How a member is heated in fire design: on its whole perimeter, or on two sides only (the
	/// other faces lie against a slab or wall), which shortens the heated perimeter Am.
	/// </summary>
	public enum FireExposionType
	{
		AllSides,
		Exposed2SidesOnly,
	}
}
