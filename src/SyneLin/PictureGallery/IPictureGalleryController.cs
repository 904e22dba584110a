namespace SyneLin.PictureGallery
{
    /// <summary>
    /// Controller of the picture gallery of a project, which the snapshot commands add pictures to.
    /// </summary>
    public interface IPictureGalleryController
    {
    }
}
