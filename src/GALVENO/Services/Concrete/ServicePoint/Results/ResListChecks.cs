using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>The results of one check over the combinations; the governing one is the one with the highest check value.</summary>
	public abstract class ResListChecks : IResListChecks
	{
		public List<IResOneCombiBase> Results { get; } = new List<IResOneCombiBase>();

		public IEnumerable<IResOneCombiBase> CombiResults => Results;

		public IResOneCombiBase ExtremeCombi => Results.OfType<ResOneCombiBase>().OrderByDescending(r => r.CheckValue).FirstOrDefault();
	}
}
