/*
 * Exposes the wizard's directories, images for the all-geometries, all-timber and all-seismic
 * options, and ImageFullPath to resolve an image path.
 */
namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IWizardPathManager
    {
        string RootDirectory { get; }

        string NewWizardDataDirectory { get; }

        string AllGeometriesImagePath { get; }

        string AllTimberImagePath { get; }

        string AllSeismicImagePath { get; }

        string ImageFullPath(string imagePath);
    }
}
