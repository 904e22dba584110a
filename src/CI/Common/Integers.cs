using System.Collections.Generic;

namespace CI.Common
{
	/// <summary>
	/// A list of integers kept as a parameter value (counts, edge indexes).
	/// </summary>
	public class Integers : List<int>
	{
		public Integers()
		{
		}

		public Integers(IEnumerable<int> values) : base(values)
		{
		}
	}
}
