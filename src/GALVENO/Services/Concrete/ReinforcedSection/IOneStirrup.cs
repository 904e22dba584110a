using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>One stirrup of the shear reinforcement of a reinforced section.</summary>
	public interface IOneStirrup
	{
		/// <summary>Id of the stirrup in the section.</summary>
		int Id { get; }

		/// <summary>The reinforcement material of the stirrup.</summary>
		IMatReinforcement Material { get; }

		/// <summary>The reinforcement material of the stirrup, as the bar references take it.</summary>
		IMatReinforcement MaterForBarRef();

		/// <summary>Bar diameter of the stirrup (m).</summary>
		double Diameter { get; }

		/// <summary>Bar diameter of the stirrup (m).</summary>
		double GetStirrupDiameter();

		/// <summary>True for a closed stirrup.</summary>
		bool IsClosed { get; }

		/// <summary>Spacing of the stirrups along the member (m).</summary>
		double Spacing { get; }

		/// <summary>Step of the stirrups along the member (m).</summary>
		double Step { get; }

		/// <summary>Distance of the stirrup from the start of the member (m).</summary>
		double Distance { get; }

		/// <summary>Length along the member that the stirrup contributes (m).</summary>
		double GetContributesLength();
	}
}
