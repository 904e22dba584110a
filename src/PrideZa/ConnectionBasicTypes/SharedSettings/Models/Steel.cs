using System.Runtime.Serialization;
using CI.ApplicationSettings.PreDesign;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Steel shared settings every code has alike: the design settings and the costs. The settings of
	/// each code (SteelEN and the others) build on it.
	/// </summary>
	[DataContract]
	public class Steel
	{
		[DataMember]
		public DesignSettings Design { get; set; } = new DesignSettings();

		[DataMember]
		public Cost Cost { get; set; } = new Cost();

		[DataContract]
		public class DesignSettings
		{
			[DataMember]
			public GeneralGroup General { get; set; } = new GeneralGroup();

			[DataMember]
			public Fire Fire { get; set; } = new Fire();
		}

		[DataContract]
		public class GeneralGroup
		{
			[DataMember]
			public GeneralSettings General { get; set; } = new GeneralSettings();
		}

		[DataContract]
		public class GeneralSettings
		{
			/// <summary>Which size of the fillet welds is shown: the throat or the leg.</summary>
			[DataMember]
			public WeldSizeType WeldSizeIndicationMethod { get; set; }
		}
	}
}
