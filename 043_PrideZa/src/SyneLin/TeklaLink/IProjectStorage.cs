/*
 * Declares one operation that writes a project from a WPF window, a Tekla model and a Tekla
 * selection, and returns a string.
 */
using System.Windows;
using SyneLin.ConnectionHelper;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using PrideZa.Public;
using PrideZa.Tekla;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink;


public interface IProjectStorage
{
	string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection);

}
