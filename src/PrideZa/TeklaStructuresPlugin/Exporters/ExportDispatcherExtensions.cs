/*
 * Thin helpers over the export context: a typed cast of the object the context builds for a
 * requested type, a lookup of a connection's point by its number, and a reset of the model's work
 * plane.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal static partial class ExportDispatcherExtensions
    {
        public static T GetTeklaStructureObject<T>(this IExportContext context, object no)
        {
            // A null result comes back as null for reference types.
            return (T) context.GetTeklaStructureObject(typeof (T), no);
        }

        public static ConnectionPoint GetConnectionPoint(
          this IExportContext context,
          ConnectionData connectionData)
        {
            return context.OpenModel.ConnectionPoint.Find(cp => cp.Id == connectionData.ConNo);
        }

        /// <summary>
        /// A default TransformationPlane is the model's global coordinate system.
        /// </summary>
        public static void SetUpGlobalCoordSystemOfTeklaModel(this IExportContext context)
        {
            context.TeklaModel.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane());
        }
    }
}
