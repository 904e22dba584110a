/*
 * Declares a contract exposing one IPersistence instance and an initialization call.
 */
using PrideZa.BimImporter.Persistence;

namespace App.Singletons
{
    internal interface IPersistenceHost
    {
        IPersistence Persistence { get; }

        void Initialize();
    }
}
