using Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
    internal static partial class ExportDispatcherExtensions
    {
        /// <summary>
        /// Keeps the picked point as the connection position and reads later coordinates in global
        /// model axes.
        /// </summary>
        public static void SetUpGlobalCoordSystemOfTeklaModel(this IExportContext context, Point origin)
        {
            context.PositionPoint = origin;
            context.SetUpGlobalCoordSystemOfTeklaModel();
        }

        /// <summary>
        /// Commits the objects inserted or modified so far, so that model lookups find them.
        /// </summary>
        public static void SaveTeklaObjectToObjectDispatcher(this IExportContext context)
        {
            context.TeklaModel.CommitChanges();
        }
    }
}
