using System.Windows;
using System.Windows.Controls;
using DRDModeler;
using PrideZa.Plugin;
using PrideZa.WindowsTools.Settings;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsCommon;
using PrideZa.Translation;
using DRDModeler.PlugIn;

namespace DRDModeler.PlugIn
{
    /// <summary>
    /// Drd Modeler view part for project property
    /// </summary>
    public partial class ProjectSetupView : UserControl
    {
        #region Private fields

        private MainEditorVM myVM;

        bool bLoaded = false;

        #endregion

        #region Constructors

        /// <summary>
        /// The view model must be set before Loaded fires because Regenerate reads from it.
        /// </summary>
        public ProjectSetupView(MainEditorVM vm)
        {
            InitializeComponent();
            Loaded += MemberPropertyView_Loaded;
            this.myVM = vm;
        }

        /// <summary>
        /// Method Loaded
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/></param>
        private void MemberPropertyView_Loaded(
            object sender,
            RoutedEventArgs e)
        {
            // The grids are built only on the first Loaded, since WPF raises Loaded again each
            // time the control is re-attached to the tree.
            if (!bLoaded)
            {
                this.Regenerate();
                bLoaded = true;
            }

            // Runs on every Loaded so the ribbon tab is shown each time the view reappears.
            this.ShowRibbonTab();
        }

        #endregion

        #region Private methods

        private void Regenerate()
        {
            PropertyGrid propertyGrid = new PropertyGrid();
            propertyGrid.GenerateSurfaceSettingsPropertyGrid(this.myVM.drdPlugin.mainDataService);
            propertyGrid.GeneratePlaneSettingsPropertyGrid(300);
            // pgv builds its grids from the view model's settings, but only propertyGrid is placed
            // into the view.
            PropertyGridView pgv = new PropertyGridView(this.myVM.ProjectSettings, this.myVM.SceneSettings);
            pgv.GenerateSceneSettingsOneSelectGridView(24339);
            pgv.GenerateSceneSettingsMultiSelectGridView(24380);
            pgv.GenerateGridingPropertyGrid(300);
            pgv.GenerateAppPropertyGridView(450);
            this.ProjectContent.Content = propertyGrid;
        }

        #endregion


        #region Regenerate
        /// <summary>
        /// Refreshes only the project settings, and the grids are not rebuilt.
        /// </summary>
        public void Refresh()
        {
            this.myVM.ProjectSettings.Refresh();
        }
        #endregion
    }
}
