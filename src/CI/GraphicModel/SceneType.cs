namespace CI.GraphicModel
{
	/// <summary>Kind of 3D scene a presenter builds.</summary>
	public enum SceneType
	{
		Simple, Drawing, ConnectionModel,
	}
}
