using System.ComponentModel.Design;
using System.Windows;
using PrideZa.Tekla;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Contract for saving a project file from the objects selected in the model; the caller
    /// receives the written file's path.
    /// </summary>
    public interface IProjectStorage
    {
        /// <summary>
        /// Serialize model and write it in project file.
        /// </summary>
        /// <param name="window">Parent window.</param>
        /// <param name="myModel">Tekla model.</param>
        /// <param name="teklaSelection">Selected objects in tekla [DEPCR]</param>
        /// <returns>Project file path.</returns>
        string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection);
    }
}
