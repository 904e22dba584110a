/*
 * Helper queries over anchor results that report which base plate contact type is present among
 * the anchors.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Data;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Connections.Report.Tables
{
	internal static class TablesHelper
	{
		/// <summary>
		/// Returns true if any entry that implements IAnchorCheckResData has GAP contact; other
		/// entries are skipped, and an empty list gives false.
		/// </summary>
		public static bool IsBasePlateContactTypeGap(IList<BoltCheckResData> anchorResults)
		{
			return anchorResults.OfType<IAnchorCheckResData>().Any(x => x.BasePlateContactType == BasePlateContactType.GAP);
		}

		/// <summary>
		/// Same as the gap check, but for MORTAR contact; both checks can be true for a mixed list.
		/// </summary>
		public static bool IsBasePlateContactTypeMortar(IList<BoltCheckResData> anchorResults)
		{
			return anchorResults.OfType<IAnchorCheckResData>().Any(x => x.BasePlateContactType == BasePlateContactType.MORTAR);
		}
	}
}
