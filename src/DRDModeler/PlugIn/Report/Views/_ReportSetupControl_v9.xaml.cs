/*
 * Hides report setup options for a specific code type inside a WPF user control. After the
 * constructor loads the markup, a caller passes a CodeType to ApplyCountryCodeModifications. For
 * EC2, that method collapses tendon result options and several concrete, reinforcement and tendon
 * stress options for SLS in the nested projItemSetup element. Any other code leaves the control
 * unchanged.
 */
using System.Windows;
using SyneLin.WsLibCssService;
using UserControl = System.Windows.Controls.UserControl;

namespace DRDModeler.PlugIn.Report.Views
{
    /// <summary>
    /// Interaction logic for _ReportSetupControl_v9.xaml
    /// </summary>
    public partial class _ReportSetupControl_v9 : UserControl
    {
        public _ReportSetupControl_v9()
        {
            // Loads the XAML markup; projItemSetup and its option controls are only available
            // after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Changes report setting according to country code.
        /// </summary>
        /// <param name="countryCode"></param>
        public void ApplyCountryCodeModifications(CodeType countryCode)
        {
            // If an assignment throws, the remaining options keep their current visibility and the
            // exception is discarded, so the caller gets no error.
            try
            {
                // Only EC2 changes anything, and nothing here makes an option visible again;
                // calling with EC2 and then another code leaves these options collapsed.
                if (countryCode == CodeType.EC2)
                {
                    // Tens:
                    projItemSetup.chDetailResults_TendonCaption.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsPictureStrength_StrainCheckTendon.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsPictureStrength_StressCheckTendon.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsPictureStrength_StressTendon.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsPictureStrength_StrainTendon.Visibility = Visibility.Collapsed;

                    // SLS:
                    projItemSetup.chDetailResultsSLS_StressC.Visibility = Visibility.Collapsed;

                    // Collapsed, unlike Hidden, also frees the option's layout space.
                    projItemSetup.chDetailResultsSLSPictureStrength_StressCheckC.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLSPictureStrength_Stress1C.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLS_StressR.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLSPictureStrength_StressR.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLSPictureStrength_StressCheckR.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLS_StressCheckTendon.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLSPictureStrength_StressCheckTendon.Visibility = Visibility.Collapsed;

                    projItemSetup.chDetailResultsSLSPictureStrength_StressTendon.Visibility = Visibility.Collapsed;
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
