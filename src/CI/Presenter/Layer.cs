namespace CI.Presenter
{
	/// <summary>A layer of a 3D scene.</summary>
	public class Layer : ILayer
	{
		public Layer(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; }

		public string Name { get; }

		public bool Visible { get; set; } = true;
	}
}
