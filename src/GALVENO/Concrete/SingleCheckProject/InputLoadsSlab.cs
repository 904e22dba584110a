using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The loads of a slab section extreme and which combination kinds are checked.</summary>
	public class InputLoadsSlab
	{
		public IList<InputLoadSlab> Loads { get; } = new List<InputLoadSlab>();

		public bool UseFundamental { get; set; }

		public bool UseAccidental { get; set; }

		public bool UseCharacteristic { get; set; }

		public bool UseFrequent { get; set; }

		public bool UseQuasiPermanent { get; set; }
	}
}
