using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Editor of a general shape: it edits copies of the outline and openings of a region and writes
	/// them back to the region in UpdateModel.
	/// </summary>
	public class GeneralShapeVM
	{
		private readonly IPolyLine2D outlineClone;

		public GeneralShapeVM(IRegion2D region)
		{
			Region = region;
			outlineClone = region?.Outline?.Clone();
			OpeningsClone = region?.Openings.Select(o => o.Clone()).ToList();
		}

		/// <summary>The region edited.</summary>
		public IRegion2D Region { get; }

		/// <summary>Copies of the openings, edited in place of the region's own.</summary>
		public IList<IPolyLine2D> OpeningsClone { get; }

		/// <summary>Writes the edited outline and openings to Region; false without a region.</summary>
		public bool UpdateModel()
		{
			if (Region == null)
				return false;
			Region.Outline = outlineClone;
			Region.Openings.Clear();
			foreach (var opening in OpeningsClone)
				Region.Openings.Add(opening);
			return true;
		}
	}
}
