/*
 * Declares the import contracts: importers registered by Type on a dispatcher, and a context that
 * resolves IIdeaObject instances by Type and reports the base unit system.
 */
using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers;
using System;

internal interface IImporter
{
    IIdeaObject GetIdeaObject(object no);
}

internal interface IImportDispatcher
{
    void AddImporter(Type type, IImporter importer);
}

internal interface IImportContext
{
	IIdeaObject GetIdeaObject(Type type, object no);
	UnitsSystem BaseUnit { get; }
}

internal enum UnitsSystem
{
	English = 1, // Imperial/ Feet
	Metric = 2 // SI
}
