using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Editor model of an opening of a cross-section: the opening, the concrete cover kept around
	/// it, and where it sits in the section (the component whose region holds it and its index
	/// among that region's openings; both -1 when the section does not hold it).
	/// </summary>
	public class OpeningGeneralShapeVM
	{
		public OpeningGeneralShapeVM(ICrossSection crossSection, double cover, IPolyLine2D opening)
		{
			CrossSectionOrig = crossSection;
			Cover = cover;
			Opening = opening;
			ComponentIndex = -1;
			OpeningIndex = -1;
			if (crossSection?.Components == null || opening == null)
			{
				return;
			}

			var components = crossSection.Components.Items;
			for (int i = 0; i < components.Count; i++)
			{
				var openings = components[i].Geometry?.Openings;
				int j = openings == null ? -1 : openings.IndexOf(opening);
				if (j >= 0)
				{
					ComponentIndex = i;
					OpeningIndex = j;
					return;
				}
			}
		}

		/// <summary>The cross-section the opening belongs to.</summary>
		public ICrossSection CrossSectionOrig { get; }

		/// <summary>The concrete cover kept around the opening.</summary>
		public double Cover { get; }

		/// <summary>The outline of the opening.</summary>
		public IPolyLine2D Opening { get; }

		/// <summary>Index of the component whose region holds the opening; -1 when none does.</summary>
		public int ComponentIndex { get; }

		/// <summary>Index of the opening among the openings of that region; -1 when not found.</summary>
		public int OpeningIndex { get; }
	}
}
