namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one weld, with how its size is given (partial penetration, fillet leg size).
	/// </summary>
	public interface IDetailingChecksWeld : IDetailingChecks
	{
		bool IsPJPWeld { get; }

		bool UseFilletWeldLegSize { get; }
	}
}
