namespace CI.GraphicModel
{
	/// <summary>How the 3D scene draws its solids.</summary>
	public enum DisplayTypeMode
	{
		Default, Normal, Ortho, Edges, EnhancedWireframe,
	}
}
