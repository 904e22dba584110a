using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Types
{
	/// <summary>The value of a flagged enum row of the grid: the flags set and the flags offered.</summary>
	public class FlaggedEnumPropertyValue<TValue, TDisplayValue>
	{
		public FlaggedEnumPropertyValue(TValue selectedFlags, IEnumerable<FlaggedEnumPropertyOption<TValue, TDisplayValue>> options)
		{
			this.SelectedFlags = selectedFlags;
			this.Options = options?.ToList();
		}

		public TValue SelectedFlags { get; }

		public IReadOnlyList<FlaggedEnumPropertyOption<TValue, TDisplayValue>> Options { get; }
	}
}
