/*
 * Declares an internal contract with a read-only persistence property and a parameterless refresh
 * method.
 */
namespace Singletons {
    internal interface IPersistenceProvider {
        PrideZa.BimImporter.Persistence.IPersistence Persistence {
            get;
        }
        void Refresh();
    }
}
