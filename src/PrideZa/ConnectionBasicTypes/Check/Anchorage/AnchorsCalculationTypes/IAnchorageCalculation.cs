using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// One anchor's chain of calculation steps (see AnchorageTypeFactory): gives the names of the
	/// anchor result properties the steps that apply show.
	/// </summary>
	public interface IAnchorageCalculation
	{
		IList<string> GetViewProperties();
	}
}
