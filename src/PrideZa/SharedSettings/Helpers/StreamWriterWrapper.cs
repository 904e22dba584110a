/*
 * Wraps a stream in a new StreamWriter. Disposing it flushes the writer and closes the stream.
 */
namespace PrideZa.SharedSettings.Helpers
{
    public class StreamWriterWrapper : IStreamWriterWrapper
    {
        public System.IO.StreamWriter StreamWriter(System.IO.Stream stream)
        {
            return new System.IO.StreamWriter(stream);
        }
    }
}
