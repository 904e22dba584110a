namespace CI.GraphicModel
{
	/// <summary>Direction of the view of a 3D scene.</summary>
	public enum ViewType
	{
		ViewNegX, ViewPosX, ViewNegY, ViewPosY, ViewNegZ, ViewPosZ, ViewAxon, Axonometric, Isometric, Top, Front, Right, ClippingBox, Blocks3D,
	}
}
