/*
 * Contract that writes a project from a WPF window, a Tekla model and a SelectedItemsInTS value,
 * and returns a string.
 */
using SyneLin.OpenModel;
using System.Windows;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public interface IProjectStorage
    {
        string WriteProject(Window window, Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection);
    }
}
