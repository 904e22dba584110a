using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// A cross-section built in construction stages: the section and its parts, keyed by a part
	/// index.
	/// </summary>
	[Obsolete]
	public interface IConstructionStageCrossSection
	{
		ICrossSection CrossSection { get; set; }

		IDictionary<int, ICrossSectionPartInfo> CrossSectionParts { get; set; }
	}
}
