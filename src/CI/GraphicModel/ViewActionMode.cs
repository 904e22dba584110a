namespace CI.GraphicModel
{
	/// <summary>What a mouse drag in the viewport does.</summary>
	public enum ViewActionMode
	{
		None, ZoomWindow,
	}
}
