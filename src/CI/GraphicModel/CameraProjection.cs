namespace CI.GraphicModel
{
	/// <summary>Projection of the 3D camera.</summary>
	public enum CameraProjection
	{
		Perspective, Orthographic,
	}
}
