using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced section: a cross-section with its reinforcement.
	/// </summary>
	public interface IReinforcedSection : CI.DataModel.IMemberAttributes
	{
		/// <summary>
		/// Id of the section in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Id under which the section is stored in its container.
		/// </summary>
		int Oid { get; }

		/// <summary>
		/// Name of the section.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Sets <see cref="Oid"/>.
		/// </summary>
		void SetOid(int oid);

		/// <summary>
		/// The cross-section of the section.
		/// </summary>
		ICrossSection CrossSection { get; }

		/// <summary>
		/// The layers of tendons of the section.
		/// </summary>
		IList<IReinfBarsGroupBase> TendonLayers { get; }

		/// <summary>
		/// The longitudinal reinforcement of the section, by layers.
		/// </summary>
		ICssLongReinfLayers LongitudinalReinfLayers { get; }

		/// <summary>
		/// A memberwise copy of the section.
		/// </summary>
		object CreateShallowCopy();
	}
}
