namespace PrideZa.BimApi
{
	// Point or direction of the exchange model, in metres.
	public class IdeaVector3D
	{
		public IdeaVector3D()
		{
		}

		public IdeaVector3D(double x, double y, double z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }
	}
}
