/*
 * Declares a contract for registering a blob storage under a string key.
 */
namespace CSiLink.Services
{
	public interface IFeaDataStreams
	{
		void Register(string key, PrideZa.Public.IBlobStorage blobStorage);
	}
}
