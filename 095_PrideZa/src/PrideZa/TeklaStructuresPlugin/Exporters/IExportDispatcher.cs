/*
 * Registers an exporter to handle objects of a given type.
 */
using System;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal interface IExportDispatcher
    {
        void AddExporter(Type type, IExporter importer);
    }
}
