/*
 * Wraps a stream in a new StreamReader. Disposing the reader also closes the stream.
 */
namespace PrideZa.SharedSettings.Helpers
{
    public class StreamReaderWrapper : IStreamReaderWrapper
    {
        public System.IO.StreamReader StreamReader(System.IO.Stream stream)
        {
            return new System.IO.StreamReader(stream);
        }
    }
}
