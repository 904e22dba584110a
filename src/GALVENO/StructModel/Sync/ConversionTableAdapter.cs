using System.Collections.Generic;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Sync
{
	/// <summary>
	/// The materials of a connection or project (id to material) offered as the material
	/// conversion table a library cross-section is built with.
	/// </summary>
	public class ConversionTableAdapter : IMaterialContainerConversionTable
	{
		public ConversionTableAdapter(IDictionary<int, MaterialData> materials)
		{
			Materials = materials;
		}

		/// <summary>The materials the table converts to, by id.</summary>
		public IDictionary<int, MaterialData> Materials { get; }
	}
}
