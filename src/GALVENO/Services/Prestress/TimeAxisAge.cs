namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Characteristic ages of the concrete on the time axis: t0 the start, ta prestressing, tg0 and
	/// tg1 the first and second permanent loads, tq the variable loads, tinf the end of service life.
	/// </summary>
	public enum TimeAxisAge
	{
		t0,
		ta,
		tg0,
		tg1,
		tq,
		tinf,
	}
}
