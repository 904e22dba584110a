namespace CI.GraphicModel
{
	/// <summary>Rendering back end of the viewport.</summary>
	public enum RendererType
	{
		Native, OpenGL, Direct3D,
	}
}
