using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The loads of a section extreme and which combination kinds are checked, permanent ULS and SLS included.</summary>
	public class InputLoads
	{
		public IList<InputLoad> Loads { get; } = new List<InputLoad>();

		public bool UseFundamental { get; set; }

		public bool UseAccidental { get; set; }

		public bool UseFatigue { get; set; }

		public bool UseCharacteristic { get; set; }

		public bool UseFrequent { get; set; }

		public bool UseQuasiPermanent { get; set; }

		public bool UsePermanentULS { get; set; }

		public bool UsePermanentSLS { get; set; }
	}
}
