using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>A bar (or tendon) of a reinforced section.</summary>
	public interface IReinfBarBase
	{
		/// <summary>Id of the bar in the section.</summary>
		int Id { get; }

		/// <summary>Id of the bar in the section.</summary>
		int GetId();

		/// <summary>The material of the bar.</summary>
		IMaterial Material { get; }

		/// <summary>The material of the bar.</summary>
		IMaterial GetBarMaterial();

		/// <summary>The reinforcement material the bar references.</summary>
		IMatReinforcement MaterForBarRef();

		/// <summary>Bar diameter (m).</summary>
		double BarDiameter { get; }

		/// <summary>Bar diameter (m).</summary>
		double Diameter { get; }

		/// <summary>Cross-section area of the bar (m²).</summary>
		double BarArea();

		/// <summary>Position of the bar in the plane of the section (m).</summary>
		System.Windows.Point Position { get; }

		/// <summary>Centre of the bar in the plane of the section (m).</summary>
		System.Windows.Point GetCentreBar();
	}
}
