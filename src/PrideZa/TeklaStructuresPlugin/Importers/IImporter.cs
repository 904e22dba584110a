using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	/// <summary>
	/// Converts the object with the given identifier, which is loosely typed as object, into an
	/// imported object.
	/// </summary>
	internal interface IImporter
	{
		/// <summary>
		/// Gets idea object from tekla structures object.
		/// </summary>
		/// <param name="no">The identifier of tekla struture object.</param>
		/// <returns>The idea model object.</returns>
		IIdeaObject GetIdeaObject(object no);
	}
}
