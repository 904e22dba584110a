/*
 * Creates a StreamWriter over a given stream, behind an interface.
 */
using System.IO;

namespace PrideZa.SharedSettings.Helpers;

public interface IStreamWriterWrapper
{
    StreamWriter StreamWriter(Stream stream);
}
