namespace CI.GraphicModel
{
	/// <summary>Dash pattern of a 3D line.</summary>
	public enum LinePattern
	{
		Continuous, Dashed1, Dashed2, Dashed3,
	}
}
