/*
 * Lets importers look up converted objects by type and key, and read the base unit system.
 */
using System;
using Tekla.Structures.Model;
using SyneLin.OpenModel;
using Tekla.Structures.Geometry3d;
using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
    internal interface IImportContext
    {
        IIdeaObject GetIdeaObject(Type type, object no);
        UnitsSystem BaseUnit { get; }
    }

    /// <summary>
    /// The values start at 1, so a zero default matches no member.
    /// </summary>
    enum UnitsSystem
    {
        English = 1,
        Metric = 2
    }
}
