using CI.Geometry3D;
using CI.GraphicModel;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// A picture taken from a camera the user placed (a gallery setup).
	/// </summary>
	public record CustomViewportSettings : ViewportSettings
	{
		public CustomViewportSettings(double cameraDistance, CameraRotation cameraRotation, Point3D cameraLocation, Point3D cameraTarget, double zoomFactor)
		{
			CameraDistance = cameraDistance;
			CameraRotation = cameraRotation;
			CameraLocation = cameraLocation;
			CameraTarget = cameraTarget;
			ZoomFactor = zoomFactor;
		}

		public double CameraDistance { get; }

		public CameraRotation CameraRotation { get; }

		public Point3D CameraLocation { get; }

		public Point3D CameraTarget { get; }

		public double ZoomFactor { get; }
	}
}
