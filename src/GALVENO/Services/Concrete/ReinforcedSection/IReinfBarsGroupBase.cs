using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>A group (layer) of bars or tendons of a reinforced section.</summary>
	public interface IReinfBarsGroupBase
	{
		/// <summary>Id of the group in the section.</summary>
		int Id { get; }

		/// <summary>The bars of the group.</summary>
		IList<IReinfBarBase> Bars { get; }

		/// <summary>The bars of the group.</summary>
		IEnumerable<IReinfBarBase> ReinfBarBases { get; }

		/// <summary>The bars of the group as a list.</summary>
		IList<IReinfBarBase> BarsList();

		/// <summary>The bars of the group.</summary>
		IEnumerable<IReinfBarBase> GetBars();

		/// <summary>The bars of the group.</summary>
		IEnumerable<IReinfBarBase> ReinfBars();

		/// <summary>Order of a tendon layer counted from the outermost one; null for a layer of bars.</summary>
		int? LayerOrderOutter { get; }
	}
}
