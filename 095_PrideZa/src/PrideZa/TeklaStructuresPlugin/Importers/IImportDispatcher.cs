/*
 * Registers an importer to handle objects of a given type.
 */
using System;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
    internal interface IImportDispatcher
    {
        void AddImporter(Type type, IImporter importer);
    }
}
