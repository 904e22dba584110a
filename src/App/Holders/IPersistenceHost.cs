/*
 * Internal contract that pairs an IPersistence instance with a parameterless Commit operation.
 */
using PrideZa.BimImporter.Persistence;

namespace App.Holders
{
	internal interface IPersistenceHost
	{
		IPersistence Persistence { get; }

		void Commit();
	}
}
