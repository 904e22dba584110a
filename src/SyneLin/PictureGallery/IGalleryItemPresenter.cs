namespace SyneLin.PictureGallery
{
    /// <summary>
    /// Presenter that draws the scene of an item added to the picture gallery; the snapshot
    /// commands carry it to the gallery.
    /// </summary>
    public interface IGalleryItemPresenter
    {
    }
}
