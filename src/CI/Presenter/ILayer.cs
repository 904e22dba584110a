namespace CI.Presenter
{
	/// <summary>A layer of a 3D scene: the entities put in it are shown or hidden together.</summary>
	public interface ILayer
	{
		int Id { get; }

		string Name { get; }

		bool Visible { get; set; }
	}
}
