using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes
{
	/// <summary>
	/// Gives the names of the anchor result properties that apply to the given anchors, so the
	/// anchor tables show only those columns.
	/// </summary>
	public interface IAnchorageViewFactory
	{
		IList<string> GetViewProperties(IList<BoltCheckResData> anchorResults);
	}
}
