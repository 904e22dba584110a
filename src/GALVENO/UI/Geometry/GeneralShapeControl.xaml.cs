using System;
using System.Windows;
using GALVENO.UI.Common;
using System.Windows.Controls;
using GALVENO.UI.Common.Controls;
using CI.Geometry2D;
using CI.ControlLibraryWpf;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// General shape control.
    /// </summary>
    public partial class GeneralShapeControl : ObjectViewModelControlBase
    {
        #region private members

        // View model.
        private GeneralShapeVM viewModel;

        #endregion private members

        #region construction

        /// <summary>
        /// General shape control ctor.
        /// </summary>
        public GeneralShapeControl()
        {
            this.InitializeComponent();
        }

        #endregion construction

        #region public function

        /// <summary>
        /// Commit changed data.
        /// </summary>
        /// <returns></returns>
        public override bool Commit()
        {
            // The view model is released only after a successful update; on failure nothing is
            // released and false is returned.
            if (!viewModel.UpdateModel())
                return false;
            viewModel.Release();
            return true;
        }

        #endregion public function

        #region protected functions

        /// <summary>
        /// At model changing invokes re-creation shape and grid vm.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // Null and re-assignment of the same model are ignored, so the existing view model is
            // kept.
            if (newValue == null || oldValue == newValue)
                return;

            // A model that is not an IRegion2D gives a null shape here.
            IRegion2D shape = newValue as IRegion2D;
            this.viewModel = new GeneralShapeVM(shape);

            this.DataContext = viewModel;
            CheckCenterOfGravity();
        }

        #endregion protected functions

        #region private functions

        /// <summary>
        /// Control loaded function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire before any model is assigned; nothing is wired until one is.
            if (this.viewModel == null)
                return;

            // With no openings the edge cover grid is hidden; nothing here makes it visible again.
            if (viewModel.OpeningsClone == null || viewModel.OpeningsClone.Count < 1)
            {
                this.EdgeCoverGrid.Visibility = Visibility.Hidden;
            }

            //Zoom scene.
            viewModel.SceneControl.Loaded += (sender2, e2) => (sender2 as SceneControl2D).PresenterScene.ZoomAll(3);

            //Set focus at grid.
            this.grid.Focus();

            //Add action at event.
            grid.ValueChanged += GridEdit;
            grid.MultiEditing += GridBeginEdit;
            grid.MultiEdited += GridEndEdit;

            e.Handled = true;
            CheckCenterOfGravity();
        }

        /// <summary>
        /// Grid edit function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridEdit(object sender, EventArgs e)
        {
            // Each value change re-checks the centre of gravity so the warning follows the edit.
            this.viewModel.GridEdit();
            CheckCenterOfGravity();
        }

        /// <summary>
        /// Grid end edit function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridEndEdit(object sender, EventArgs e)
        {
            this.viewModel.EndEdit();
            CheckCenterOfGravity();
        }

        /// <summary>
        /// Grid begin edit function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridBeginEdit(object sender, EventArgs e)
        {
            // No check here; it runs after each value change and when multi-editing ends.
            this.viewModel.BeginEdit();
        }

        /// <summary>
        /// Check center of gravity position in shape.
        /// </summary>
        private void CheckCenterOfGravity()
        {
            bool isOK = false;
            if (this.viewModel != null)
                isOK = viewModel.CheckCenterOfGravity();

            // Without a view model isOK stays false, so the warning shows by default.
            this.centerOfGravityWarning.Visibility = !isOK ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion private functions
    }
}
