/*
 * Finds the Tekla catalog profile whose name matches an OpenModel CrossSection's name. The item is
 * returned only when Select finds it. A miss, or input of another type, gives null and leaves the
 * caller to handle an unmatched profile.
 */
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using SyneLin.OpenModel;
using PrideZa.TeklaStructuresPlugin;
using PrideZa.Diagnostics;
using TS = Tekla.Structures.Model;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Filtering;
using Tekla.Structures.Solid;
using System.Linq;

using Tekla.Structures.Filtering.Categories;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.CrossSection;
using Rebar = Tekla.Structures.Model.Rebar;

namespace App.Singletons
{
	internal class ProfileItemExporter : IExporter
	{
		private readonly IExportContext teklaContext;
		public ProfileItemExporter(IExportContext teklaContext)
		{
			this.teklaContext = teklaContext;
		}

		private readonly static IIdeaLogger log = LoggerHelper.GetTeklaLogger(nameof(ProfileItemExporter));

		public object GetTeklaStructureObject(object no)
		{
			CrossSection cs = no as CrossSection;
			if (cs != null)
			{
				LibraryProfileItem lpi = new LibraryProfileItem();
				// Select reports success as a bool, and no lookup by any other name is tried here.
				if (lpi.Select(cs.Name))
				{
					return lpi;
				}
			}

			return null;
		}
	}
}
