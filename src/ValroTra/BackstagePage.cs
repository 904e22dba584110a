namespace ValroTra
{
	/// <summary>Page the backstage opens on.</summary>
	public enum BackstagePage
	{
		New,
		Open
	}
}
