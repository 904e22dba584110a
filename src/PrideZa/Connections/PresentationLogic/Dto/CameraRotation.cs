namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// Rotation of the camera of a saved view, as a quaternion (X, Y, Z, W).
	/// </summary>
	public class CameraRotation
	{
		public CameraRotation(double x, double y, double z, double w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public double X { get; }

		public double Y { get; }

		public double Z { get; }

		public double W { get; }
	}
}
