/*
 * Builds named viewport settings from a gallery item's setup dictionary. Camera distance, a
 * four-part rotation, camera location and target points, zoom factor and display mode are read
 * under "Viewport." keys. They are passed to the CustomViewportSettings constructor, and the
 * caller's name is set afterwards rather than read from the setup.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using CI.GraphicModel;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Services.Connections.GalleryProvider.Helpers;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories;
public class CustomViewportSettingsFactory : ICustomViewportSettingsFactory
{
	public CustomViewportSettings Create(PictureGalleryItemDomain pictureGallery, string name)
	{
		IReadOnlyDictionary<string, object> setup = pictureGallery.Setup;
		// Every numeric lookup is given 0.0 as its third argument. If each returns that value,
		// rotation becomes (0, 0, 0, 0), and location and target coincide at the origin.
		double cameraDistance = SetupItemHelper.Get(setup, "Viewport.CameraDistance", 0.0);
		double rotationX = SetupItemHelper.Get(setup, "Viewport.CameraRotation.X", 0.0);
		double rotationY = SetupItemHelper.Get(setup, "Viewport.CameraRotation.Y", 0.0);
		double rotationZ = SetupItemHelper.Get(setup, "Viewport.CameraRotation.Z", 0.0);
		double rotationW = SetupItemHelper.Get(setup, "Viewport.CameraRotation.W", 0.0);
		double locationX = SetupItemHelper.Get(setup, "Viewport.CameraLocation.X", 0.0);
		double locationY = SetupItemHelper.Get(setup, "Viewport.CameraLocation.Y", 0.0);
		double locationZ = SetupItemHelper.Get(setup, "Viewport.CameraLocation.Z", 0.0);
		double targetX = SetupItemHelper.Get(setup, "Viewport.CameraTarget.X", 0.0);
		double targetY = SetupItemHelper.Get(setup, "Viewport.CameraTarget.Y", 0.0);
		double targetZ = SetupItemHelper.Get(setup, "Viewport.CameraTarget.Z", 0.0);
		double zoomFactor = SetupItemHelper.Get(setup, "Viewport.ZoomFactor", 0.0);
		// The display mode lookup is given Ortho as its third argument instead of a numeric value.
		DisplayTypeMode displayTypeMode = SetupItemHelper.Get(setup, "Viewport.DisplayTypeMode", DisplayTypeMode.Ortho);
		return new CustomViewportSettings(cameraDistance, new CameraRotation(rotationX, rotationY, rotationZ, rotationW), new Point3D(locationX, locationY, locationZ), new Point3D(targetX, targetY, targetZ), zoomFactor)
		{
			Name = name,
			DisplayTypeMode = displayTypeMode
		};
	}
}
