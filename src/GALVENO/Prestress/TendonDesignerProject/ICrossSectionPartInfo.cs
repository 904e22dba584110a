using System;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// One part of a cross-section in a construction stage: the stage it is cast in, its material,
	/// the age of its concrete and its notional size.
	/// </summary>
	[Obsolete]
	public interface ICrossSectionPartInfo
	{
		IConstructionStage Stage { get; set; }

		GALVENO.StructModel.Libraries.Material.IMaterial Material { get; set; }

		double Age { get; set; }

		double NotationalH { get; set; }
	}
}
