/*
 * Edits a reinforcement diameter in a property grid: the constructor wires key and wheel handlers
 * to the XAML text boxes, SetFocus picks the box that matches the view model's use flag, and wheel
 * turns run the up or down button's command.
 */
using DRDModeler.DRDPlugIn.Design.VM.Reinforcement;
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for ReinfDiameterPropControl.xaml
    /// </summary>
    public partial class ReinfDiameterPropControl : UserControl, ICustomPGEditorControl
    {
        #region Constructors

        public ReinfDiameterPropControl()
        {
            // Must run before the handlers are attached, because it creates txtBox, txtBoxStr and
            // the buttons.
            this.InitializeComponent();
            this.txtBox.KeyUp += txtBox_KeyUp;
            this.txtBox.MouseWheel += txtBox_MouseWheel;
            this.txtBoxStr.MouseWheel += txtBox_MouseWheel;
        }

        #endregion Constructors

        #region Methods

        public void SetFocus()
        {
            // A data context of another type, or null, falls through to the numeric box.
            if (this.DataContext is ReinfDiameterPropertyVM vm)
            {
                if (vm.UseFlag == DiameterUseFlag.USE_STRING)
                {
                    txtBoxStr.Focus();
                    return;
                }
            }

            txtBox.Focus();
        }

        private void txtBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            IInputElement elem = Mouse.DirectlyOver;
            // Acts only while the pointer is directly over one of the two boxes; otherwise the
            // event is left unhandled.
            if (elem == txtBox || elem == txtBoxStr)
            {
                if (e.Delta > 0)
                {
                    if (this.upBtn.Command != null) 
                    { 
                       this.upBtn.Command.Execute(null);
                    }
                }
                else
                {
                    if (this.downBtn.Command != null)
                    {
                        this.downBtn.Command.Execute(null);
                    }
                }
                // Stops the wheel event from bubbling on to parent elements.
                e.Handled = true;
            }
        }

        private void txtBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return moves focus to the element on the right; only txtBox gets this handler,
                // not txtBoxStr.
                txtBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
            }
        }

        #endregion Methods
    }
}
