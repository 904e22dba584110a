using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced section: a cross-section with its reinforcement and attributes.
	/// </summary>
	public class ReinfSection : CI.DataModel.ElementWithAttributes, IReinforcedSection
	{
		public ReinfSection()
		{
		}

		public ReinfSection(ICrossSection crossSection)
		{
			CrossSection = crossSection;
		}

		public int Oid { get; private set; }

		public void SetOid(int oid)
		{
			Oid = oid;
		}

		public ICrossSection CrossSection { get; set; }

		public IList<IReinfBarsGroupBase> TendonLayers { get; } = new List<IReinfBarsGroupBase>();

		public ICssLongReinfLayers LongitudinalReinfLayers { get; set; }

		public object CreateShallowCopy() => MemberwiseClone();
	}
}
