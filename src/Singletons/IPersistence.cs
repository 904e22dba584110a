/*
 * Declares a contract exposing a persistence object and a persist call, plus uint-backed
 * processing steps numbered 0–4.
 */
using PrideZa.BimImporter.Persistence;

namespace Singletons
{
	internal interface IPersistenceProvider
	{
		IPersistence Persistence
		{
			get;
		}

		void Persist();
	}

	internal enum ProcessingStep : uint
	{
		Initial = 0u,
		Loading = 1u,
		Parsing = 2u,
		Validating = 3u,
		Completed = 4u,
	}
}
