using PrideZa;

namespace GALVENO.Services.Common
{
	/// <summary>What is known of an open project besides its files.</summary>
	public class ProjectInfo
	{
		/// <summary>How the project came to be: made by hand or loaded from another application's file.</summary>
		public OriginType Origin { get; set; }

		/// <summary>Country (design code) of the project.</summary>
		public CI.CountryCode CountryCode { get; set; }

		/// <summary>Name of the application the project is linked to (reported with the project's events).</summary>
		public string Application { get; set; }
	}
}
