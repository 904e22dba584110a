using PrideZa.BimApi;
using System;
using Tekla.Structures;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	/// <summary>
	/// Import-side lookup keyed by type and identifier, and the unit system that imported values
	/// are expressed in.
	/// </summary>
	internal interface IImportContext
	{
		/// <summary>
		/// Gets idea object from tekla structures object.
		/// </summary>
		/// <param name="type">Type of object.</param>
		/// <param name="no">The identifier of tekla struture object.</param>
		/// <returns>The idea model object.</returns>
		IIdeaObject GetIdeaObject(Type type, object no);

		/// <summary>
		/// Base tekla units
		/// </summary>
		UnitsSystem BaseUnit { get; }
	}
}
