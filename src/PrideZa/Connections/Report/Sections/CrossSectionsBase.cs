/*
 * Shared base for the cross-section report sections. It collects each cross section used by the
 * connected beams once, keyed by model item Id, and pairs it with a display name and a
 * comma-separated list of its component materials.
 */
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Sections;

public abstract class CrossSectionsBase
{
	private IEnumerable<IConnectedBeam> _beams;

	protected sealed record CrossSectionViewModel(ICrossSection CrossSection, string Name, string Material);

	protected CrossSectionsBase(IEnumerable<IConnectedBeam> beams)
	{
		_beams = beams;
	}

	/// <summary>
	/// Beams with BeamType.NotSet are skipped, and for a repeated Id the first beam seen wins. For
	/// example, Id 3 named "X" with two components of the same material "M" gives the name "3 - X"
	/// and the material "M". The result is returned as a new array.
	/// </summary>
	protected IList<CrossSectionViewModel> GetCrossSections()
	{
		Dictionary<int, CrossSectionViewModel> crossSections = new Dictionary<int, CrossSectionViewModel>();
		foreach (IConnectedBeam beam in _beams)
		{
			if (beam.BeamType != BeamType.NotSet && !crossSections.ContainsKey(((IModelItem)beam.CrossSection).Id))
			{
				string name = $"{((IModelItem)beam.CrossSection).Id} - {((IModelItem)beam.CrossSection).Name}";
				// Distinct removes repeated materials across components, so a material shared by
				// several components is listed once.
				IEnumerable<IMaterial> distinct = (from i in (IEnumerable<ICssComponent>)beam.CrossSection.Components.Items
					select i.Material).Distinct();
				string material = string.Join(", ", distinct.Select((IMaterial m) => ((IModelItem)m).Name));
				CrossSectionViewModel value = new CrossSectionViewModel(beam.CrossSection, name, material);
				crossSections.Add(((IModelItem)beam.CrossSection).Id, value);
			}
		}
		return crossSections.Values.ToArray();
	}
}
