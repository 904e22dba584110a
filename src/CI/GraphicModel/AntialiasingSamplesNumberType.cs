namespace CI.GraphicModel
{
	/// <summary>Number of antialiasing samples.</summary>
	public enum AntialiasingSamplesNumberType
	{
		None, Two, Four, Eight, Sixteen,
	}
}
