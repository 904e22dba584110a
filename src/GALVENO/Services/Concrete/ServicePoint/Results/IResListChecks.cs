using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>The results of one check over the combinations of a section extreme, and the governing one.</summary>
	public interface IResListChecks
	{
		/// <summary>The results of the combinations, in calculation order.</summary>
		List<IResOneCombiBase> Results { get; }

		IEnumerable<IResOneCombiBase> CombiResults { get; }

		/// <summary>The governing combination's result.</summary>
		IResOneCombiBase ExtremeCombi { get; }
	}
}
