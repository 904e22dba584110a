/*
 * Loads a picture file's bytes through an injected file system. It returns null when the path does
 * not exist and otherwise reads the file on the thread pool.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;

namespace PrideZa.Connections.PresentationLogic.Factories;
internal class GeometryDefinitionPictureFactory : IGeometryDefinitionPictureFactory
{
	private readonly IFileSystem fileSystem;

	public GeometryDefinitionPictureFactory(IFileSystem fileSystem)
	{
		this.fileSystem = fileSystem;
	}

	public async Task<byte[]> GetPictureAsync(string path)
	{
		if (!fileSystem.File.Exists(path))
		{
			return null;
		}
		return await Task.Run(() => fileSystem.File.ReadAllBytes(path));
	}
}
