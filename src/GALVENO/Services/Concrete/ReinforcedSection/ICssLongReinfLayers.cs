using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>The longitudinal reinforcement of a reinforced section, as layers (groups) of bars.</summary>
	public interface ICssLongReinfLayers
	{
		/// <summary>The layers of bars; a rebar group of a design member names its layer by the layer's id.</summary>
		IList<IReinfBarsGroupBase> Layers { get; }
	}
}
