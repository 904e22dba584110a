using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A national annex: the national values it defines, one per value id.
	/// </summary>
	public abstract class NadStrategy
	{
		protected NadStrategy(IEnumerable<int> valueIds)
		{
			Values = valueIds.Select(id => new NadValueBase(id)).ToList();
		}

		public IList<NadValueBase> Values { get; }
	}
}
