namespace PrideZa.BimApiLink.LinkerHelpers
{
	/// <summary>Keys of the named properties a link sets on exchange objects.</summary>
	public static class IdeaPropertyKeys
	{
		/// <summary>Where on a member the plate may be placed (a PlacementOptions value).</summary>
		public const string MemberPlacementPropertyKey = "MemberPlacement";
	}
}
