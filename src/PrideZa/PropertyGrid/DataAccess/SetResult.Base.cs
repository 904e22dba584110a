using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
	/// <summary>
	/// What storing a value of the grid gave: the object written (a new copy where the object is
	/// immutable), the other properties the change altered too, and whether every row must be read again.
	/// </summary>
	public class SetResult
	{
		public SetResult(object target, IReadOnlyCollection<Property> sideEffects, bool refreshAll)
		{
			this.Target = target;
			this.SideEffects = sideEffects ?? new Property[0];
			this.RefreshAll = refreshAll;
		}

		public object Target { get; }

		public IReadOnlyCollection<Property> SideEffects { get; }

		public bool RefreshAll { get; }
	}
}
