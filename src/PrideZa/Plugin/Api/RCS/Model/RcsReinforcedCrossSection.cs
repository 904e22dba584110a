namespace PrideZa.Plugin.Api.RCS.Model
{
	/// <summary>
	/// A reinforced cross-section of a project, as given out by the API.
	/// </summary>
	public class RcsReinforcedCrossSection
	{
		public int Id { get; set; }

		public string Name { get; set; }

		/// <summary>Id of the cross-section the reinforcement is laid in.</summary>
		public int CrossSectionId { get; set; }
	}
}
