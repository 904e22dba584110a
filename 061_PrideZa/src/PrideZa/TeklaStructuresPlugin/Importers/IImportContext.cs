/*
 * Import context that gives the base unit system and looks up an IIdeaObject by type and no.
 */
using PrideZa.BimApi;
using System;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
    interface IImportContext
    {
        UnitsSystem BaseUnit { get; }

        IIdeaObject GetIdeaObject(Type type, object no);
    }
}
