namespace PrideZa.PropertyGrid.Common
{
	/// <summary>A property shown by the grid, known by its path from the object shown (such as "Shape.Height").</summary>
	public sealed class Property
	{
		public Property(string path)
		{
			this.Path = path;
		}

		public string Path { get; }

		public override bool Equals(object obj)
		{
			return obj is Property other && other.Path == this.Path;
		}

		public override int GetHashCode()
		{
			return this.Path?.GetHashCode() ?? 0;
		}

		public override string ToString()
		{
			return this.Path;
		}
	}
}
