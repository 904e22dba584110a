using System.Collections.Generic;

namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one connector or weld that are not satisfied.
	/// </summary>
	public interface IDetailingChecks
	{
		IList<IDetailingCheck> Results { get; }

		bool AreAllDetailingChecksSatisfying();
	}
}
