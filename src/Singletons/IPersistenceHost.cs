/*
 * Declares a contract pairing an exposed IPersistence with a parameterless Execute operation.
 */
using PrideZa.BimImporter.Persistence;

namespace Singletons
{
    internal interface IPersistenceHost
    {
        IPersistence Persistence { get; }

        void Execute();
    }
}
