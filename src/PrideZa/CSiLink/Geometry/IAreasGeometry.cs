using System.Collections.Generic;
using System.Linq;

namespace PrideZa.CSiLink.Geometry;

/// <summary>
/// Area properties loaded from the SAP2000 model.
/// </summary>
internal interface IAreasGeometry
{
	void Clear();
	void FetchAll();
	void Fetch(IEnumerable<string> areas);
	void Fetch(string areas);
	/// <summary>
	/// Returns false when the area has not been fetched, so callers should fetch before looking it
	/// up.
	/// </summary>
	bool TryGetArea(string areaName, out AreaProperties area);
	Dictionary<string, AreaProperties> GetAll();

	/// <summary>
	/// Returns the uniform area loads that belong to the named load case.
	/// </summary>
	List<AreaLoad> GetUniformLoadsForLoadCase(string loadCase);
}
