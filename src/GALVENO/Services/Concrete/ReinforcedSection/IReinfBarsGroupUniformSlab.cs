using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of bars of one diameter laid at a uniform spacing across a slab.
	/// </summary>
	public interface IReinfBarsGroupUniformSlab : IReinfBarsGroupBase
	{
		/// <summary>Diameter of the bars.</summary>
		double BarDiameter { get; }

		/// <summary>Spacing of the bars (distance between two neighbouring bars).</summary>
		double BarSpacing { get; }

		/// <summary>Reinforcement material of the bars.</summary>
		IMaterial UsedReinforcement { get; }
	}
}
