/*
 * Puts a file-existence check for a path behind an interface.
 */
namespace PrideZa.SharedSettings.Helpers;

public interface IFileWrapper
{
    bool Exists(string path);
}
