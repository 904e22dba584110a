/*
 * Holds internal string key constants for viewport settings, each prefixed with "Viewport.". They
 * cover display mode, projection, view type, camera distance, zoom, and the camera's rotation,
 * location and target, with one key per component.
 */
namespace PrideZa.Connections.PresentationLogic.Helpers
{
    internal static class ViewportSettingsKeys
    {
        public const string DisplayTypeMode = "Viewport.DisplayTypeMode";
        public const string CameraProjectionType = "Viewport.CameraProjectionType";
        public const string CameraDistance = "Viewport.CameraDistance";
        public const string TypeOfView = "Viewport.TypeOfView";
        /// <summary>
        /// Rotation takes four keys, X, Y, Z and W, while location and target take three each.
        /// Writing and reading must cover every component of a value together.
        /// </summary>
        public const string CameraRotationX = "Viewport.CameraRotation.X";
        public const string CameraRotationY = "Viewport.CameraRotation.Y";
        public const string CameraRotationZ = "Viewport.CameraRotation.Z";
        public const string CameraRotationW = "Viewport.CameraRotation.W";
        public const string CameraLocationX = "Viewport.CameraLocation.X";
        public const string CameraLocationY = "Viewport.CameraLocation.Y";
        public const string CameraLocationZ = "Viewport.CameraLocation.Z";
        public const string CameraTargetX = "Viewport.CameraTarget.X";
        public const string CameraTargetY = "Viewport.CameraTarget.Y";
        public const string CameraTargetZ = "Viewport.CameraTarget.Z";
        public const string ZoomFactor = "Viewport.ZoomFactor";
    }
}
