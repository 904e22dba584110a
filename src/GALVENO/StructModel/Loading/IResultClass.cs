using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A result class: load cases and combinations whose results are enveloped together.
	/// </summary>
	public interface IResultClass : CI.DataModel.IModelItem
	{
		string Name { get; set; }

		string Description { get; set; }

		TypeResultsClass TypeResultClass { get; set; }

		/// <summary>
		/// The load cases and combinations of the class.
		/// </summary>
		IList<ISelectionItemForResults> Items { get; }
	}
}
