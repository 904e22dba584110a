/*
 * Writes a project from a window, a Tekla model and a selection, and returns a string.
 */
using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public interface IProjectStorage
    {
        string WriteProject(System.Windows.Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection);
    }
}
