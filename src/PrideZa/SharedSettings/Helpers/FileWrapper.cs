/*
 * Implements IFileWrapper by forwarding existence checks to System.IO.File.
 */
namespace PrideZa.SharedSettings.Helpers
{
    public class FileWrapper : IFileWrapper
    {
        public bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }
}
