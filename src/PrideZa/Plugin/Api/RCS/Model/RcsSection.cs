namespace PrideZa.Plugin.Api.RCS.Model
{
	/// <summary>
	/// A checked section of a reinforced cross-section project, as given out by the API.
	/// </summary>
	public class RcsSection
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>Id of the check member the section lies in.</summary>
		public int? CheckMemberId { get; set; }

		/// <summary>Id of the reinforced cross-section of the section.</summary>
		public int? RCSId { get; set; }
	}
}
