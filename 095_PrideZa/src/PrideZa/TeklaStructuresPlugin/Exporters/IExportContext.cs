/*
 * Holds the state that exporters share: the Tekla model, the open model being built, and the
 * current connection data and position point.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal interface IExportContext
    {
        Model TeklaModel { get; }

        /// <summary>
        /// Finds a Tekla object by its type and key.
        /// </summary>
        object GetTeklaStructureObject(System.Type type, object no);

        OpenModel OpenModel { get; set; }

        ConnectionData ActualConnectionData { get; set; }

        Point PositionPoint { get; set; }
    }
}
