/*
 * Declares an internal contract that pairs a persistence instance with a parameterless commit
 * call.
 */
using IPersistence = PrideZa.BimImporter.Persistence.IPersistence;

namespace Singletons
{
    internal interface IPersistenceHolder
    {
        PrideZa.BimImporter.Persistence.IPersistence Persistence { get; }
        void Commit();
    }
}
