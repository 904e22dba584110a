/*
 * Converts an OpenModel Point3D to a Tekla Point. Each coordinate is converted to millimetres,
 * then the point is transformed by the export context's Transformation. Anything else gives null.
 */
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace App.Singletons
{
	internal class Point3DExporter : IExporter
	{
		private readonly IExportContext teklaContext;
		public Point3DExporter(IExportContext teklaContext)
		{
			this.teklaContext = teklaContext;
		}

		private readonly static IIdeaLogger log = LoggerHelper.GetTeklaLogger(nameof(ProfileItemExporter));

		public object GetTeklaStructureObject(object no)
		{
			SyneLin.OpenModel.Geometry3D.Point3D point = no as SyneLin.OpenModel.Geometry3D.Point3D;
			if (point != null)
			{
				// Units are converted before the transformation, so the transformation is applied
				// to millimetre values.
				return TeklaUtils.Transform(new Point(UnitExtensions.ToMillimetres(point.X), UnitExtensions.ToMillimetres(point.Y), UnitExtensions.ToMillimetres(point.Z)), teklaContext.Transformation);
			}

			return null;
		}
	}
}
