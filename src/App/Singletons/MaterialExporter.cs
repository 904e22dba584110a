/*
 * Maps OpenModel materials, and cross sections that reference one, to a Tekla MaterialItem. A
 * Material is looked up by name. Each supported cross-section type resolves its material reference
 * through the context's OpenModel and recurses into the Material branch. Other input gives null.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.TeklaStructuresPlugin;
using PrideZa.TeklaStructuresPlugin.Properties;
using System.Linq;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using PrideZa.Diagnostics;

namespace App.Singletons
{
	internal class MaterialExporter : IExporter
	{
		private readonly IExportContext teklaContext;
		public MaterialExporter(IExportContext teklaContext)
		{
			this.teklaContext = teklaContext;
		}

		private readonly static IIdeaLogger log = LoggerHelper.GetTeklaLogger(nameof(MaterialExporter));

		public object GetTeklaStructureObject(object no)
		{
			if (no is Material m)
			{
				MaterialItem mi = new MaterialItem();
				mi.Select(m.Name);
				return mi;
			}

			if (no is CrossSectionParameter csp)
			{
				// Recursion ends in the Material branch, or in null if the resolved object is not
				// a Material.
				return GetTeklaStructureObject(teklaContext.OpenModel.GetObject(csp.Material.Element));
			}

			if (no is CrossSectionComponent csc)
			{
				// Only the first component's material is used, and an empty Components list makes
				// First throw.
				return GetTeklaStructureObject(teklaContext.OpenModel.GetObject(csc.Components.First().Material.Element));
			}

			if (no is CrossSectionGeneralColdFormed csgFormed)
			{
				return GetTeklaStructureObject(teklaContext.OpenModel.GetObject(csgFormed.Material.Element));
			}

			return null;
		}
	}
}
