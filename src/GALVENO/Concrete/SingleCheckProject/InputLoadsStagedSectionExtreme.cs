using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The loads of an extreme of a staged section and which combination kinds are checked.</summary>
	public class InputLoadsStagedSectionExtreme
	{
		public IList<InputLoad> Loads { get; } = new List<InputLoad>();

		public bool UseFundamental { get; set; }

		public bool UseAccidental { get; set; }

		public bool UseFatigue { get; set; }

		public bool UseCharacteristic { get; set; }

		public bool UseFrequent { get; set; }

		public bool UseQuasiPermanent { get; set; }
	}
}
