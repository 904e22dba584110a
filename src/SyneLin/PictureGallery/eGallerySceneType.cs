/*
 * Enumerates scene kinds; NotSpecified is 0 and the default.
 */
namespace SyneLin.PictureGallery
{
    public enum eGallerySceneType
    {
        NotSpecified,
        Scene2D,
        Scene2DDetailedCheck,
        Scene3D
    }
}
