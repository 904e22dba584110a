/*
 * Shared export state: the Tekla model, readable only through this interface, plus a settable
 * OpenModel, current connection data and position point.
 */
using SyneLin.OpenModel;
using System;
using TS = Tekla.Structures.Model;

#pragma warning disable IDE1006 // Naming Styles
namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    interface IExportContext
    {
        TS.Model TeklaModel { get; }
        OpenModel OpenModel { get; set; }

        SyneLin.OpenModel.Connection.ConnectionData ActualConnectionData { get; set; }

        global::Tekla.Structures.Geometry3d.Point PositionPoint { get; set; }

        /// <summary>
        /// Looks up a Tekla structure object from its type and the value passed as no.
        /// </summary>
        object GetTeklaStructureObject(Type type, object no);
    }
}
