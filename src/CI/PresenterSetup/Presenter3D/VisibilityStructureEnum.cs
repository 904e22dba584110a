namespace CI.PresenterSetup.Presenter3D
{
	/// <summary>How the structure is shown: Highlight draws the chosen members highlighted among the others.</summary>
	public enum VisibilityStructureEnum
	{
		Highlight,
	}
}
