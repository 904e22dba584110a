/*
 * Extension helpers over IExportContext: a typed cast of the context's object lookup, a lookup of
 * the connection point whose Id matches a connection's ConNo, and a reset of the Tekla work plane.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	internal static class ExportDispatcherExtensions
	{
		public static T GetTeklaStructureObject<T>(this IExportContext context, object no)
		{
			return (T)context.GetTeklaStructureObject(typeof(T), no);
		}
		public static ConnectionPoint GetConnectionPoint(this IExportContext context, ConnectionData connectionData)
		{
			return context.CurrentOpenModel.ConnectionPoint.Find(cp => cp.Id == connectionData.ConNo);
		}

		public static void SetUpGlobalCoordSystemOfTeklaModel(this IExportContext context)
		{
			// A TransformationPlane built without arguments is the global plane, so later picks
			// and inserts use global model coordinates.
			var ret = context.Model.GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane());
		}

	}
}
