namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	/// <summary>
	/// Resolves one object from its identifier; the object's type is chosen by the exporter
	/// registered for it.
	/// </summary>
	internal interface IExporter
	{
		/// <summary>
		/// Gets idea object from tekla structures object.
		/// </summary>
		/// <param name="no">The identifier of tekla struture object.</param>
		/// <returns>The idea model object.</returns>
		object GetTeklaStructureObject(object no);
	}
}
