using PrideZa.TeklaStructuresPlugin.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	/// <summary>
	/// Importer for negative plates
	/// </summary>
	internal class NegativePlateImporter : PlateImporter
	{
		/// <summary>
		/// Kept alongside the base class's copy because the plates created here are given this
		/// context directly.
		/// </summary>
		private readonly IImportContext context;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public NegativePlateImporter(IImportContext context)
			: base(context)
		{
			// Must be set before any plate is created, since the override passes this field to
			// each new plate.
			this.context = context;
		}

        /// <inheritdoc /> 
        public override Plate GetPlateInstace(global::Tekla.Structures.Model.Part part)
        {
            // create a plate with guid id
            return new NegativePlate(context, part.Identifier.GUID.ToString());
		}
	}
}
