namespace PrideZa.BimApiLink.Plugin
{
	using System.Collections.Generic;

	/// <summary>
	/// A CAD host model: the connections the user picks, or all connections of the model.
	/// </summary>
	public interface ICadModel
	{
		CadUserSelection GetUserSelection();

		IEnumerable<CadUserSelection> GetUserSelections();

		IEnumerable<CadUserSelection> GetSelectionsOfAllObjects();

		IEnumerable<CadUserSelection> GetSelectionOfWholeModel();
	}
}
