using System.Windows.Controls;

namespace PrideZa.SMember.Views.Structure
{
    /// <summary>
    /// Interaction Logic of CalculationSettingsDialog.xaml
    /// </summary>
    public partial class CalculationSettingsDialog : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationSettingsDialog()
        {
            // Builds the visual tree from the markup; named elements are null until this call has
            // run.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
