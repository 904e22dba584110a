using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// The bare calculation at the start of every chain: the columns every anchor shows (name, load
	/// case, status and grade).
	/// </summary>
	public class AnchorageCalculation : IAnchorageCalculation
	{
		public AnchorageCalculation(IAnchorCheckResData ctx)
		{
		}

		public IList<string> GetViewProperties() =>
			new List<string> { nameof(BoltCheckResData.Name), nameof(BoltCheckResData.LoadCase), nameof(BoltCheckResData.CheckStatus), nameof(BoltCheckResData.BoltAssemblyName) };
	}
}
