/*
 * Declares one contract for writing a project from a Tekla model and the items selected in it,
 * with a WPF window passed in; each implementation decides what the returned string contains.
 */
using System.Windows;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Datatype;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using SyneLin.OpenModel;
using TSM = Tekla.Structures.Model;
using Process = System.Diagnostics.Process;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;
using PrideZa.TeklaStructuresPlugin.Exporters;

namespace SyneLin.TeklaLink
{
    public interface IProjectStorage
    {
        /// <summary>
        /// Takes both the full model and the separate selection, so a caller has to supply the
        /// model as well as the picked items.
        /// </summary>
        string WriteProject(Window window, Tekla.Structures.Model.Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection);
    }
}
