using System.Threading.Tasks;

namespace PrideZa.Connections.PresentationLogic.Factories;

/// <summary>
/// Reads the preview picture of a geometry definition; null when the file does not exist.
/// </summary>
public interface IGeometryDefinitionPictureFactory
{
    Task<byte[]> GetPictureAsync(string path);
}
