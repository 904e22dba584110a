/*
 * Stores an image stream under a name in the given format and returns a string for it.
 */
using System.Drawing.Imaging;
using System.IO;

namespace PrideZa.Connections.Report.Services;

internal interface IImageStorageService
{
	string SaveImage(ImageFormat imageFormat, Stream image, string imageName);
}
