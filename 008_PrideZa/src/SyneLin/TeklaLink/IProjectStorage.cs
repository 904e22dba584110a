/*
 * Declares a storage contract that writes a project from a window, a Tekla model and the current
 * selection, returning a string.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink
{
	public interface IProjectStorage
	{
		string WriteProject(System.Windows.Window window, Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection);
	}
}
