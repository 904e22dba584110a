using PrideZa.TeklaStructuresPlugin.Exporters;
using SyneLin.OpenModel.Connection;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using SyneLin.OpenModel;
using System;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	/// <summary>
	/// Shared state for an export run: the model, the open model being built, the current
	/// connection data and its position point. Object lookup takes a type plus an identifier, so
	/// the same number can resolve differently per type.
	/// </summary>
	internal interface IExportContext
	{
		/// <summary>
		/// Returns tekla model.
		/// </summary>
		Model TeklaModel { get; }

		/// <summary>
		///  Open model
		/// </summary>
		OpenModel OpenModel { get; set; }

		/// <summary>
		/// Return actual data.
		/// </summary>
		ConnectionData ActualConnectionData { get; set; }

		/// <summary>
		/// Connection position point
		/// </summary>
		Point PositionPoint { get; set; }

		/// <summary>
		/// Returns tekla object by type and number.
		/// </summary>
		/// <param name="type">Object type.</param>
		/// <param name="no">Object number in model.</param>
		/// <returns>The tekla object.</returns>
		object GetTeklaStructureObject(Type type, object no);
	}
}
