/*
 * Creates a StreamReader over a given stream, behind an interface.
 */
using System.IO;

namespace PrideZa.SharedSettings.Helpers;

public interface IStreamReaderWrapper
{
    StreamReader StreamReader(Stream stream);
}
