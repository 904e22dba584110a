namespace PrideZa.SMemberStore.States
{
	/// <summary>The kind of item selected in the member design.</summary>
	public enum SelectedItemType
	{
		LoadCase,
		RealMember,
		ResultSection,
		GeneralRebar,
	}
}
