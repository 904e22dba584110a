using System.Windows.Controls;

namespace DRDModeler.PlugIn.Report.Views
{
    /// <summary>
    /// Report setup of one project item: the detail-result options that the report setup control
    /// collapses for codes without tendons or SLS stresses.
    /// </summary>
    public class ProjectItemReportSetupView : UserControl
    {
        internal readonly TextBlock chDetailResults_TendonCaption = new TextBlock();
        internal readonly CheckBox chDetailResultsPictureStrength_StrainCheckTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsPictureStrength_StressCheckTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsPictureStrength_StressTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsPictureStrength_StrainTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsSLS_StressC = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_StressCheckC = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_Stress1C = new CheckBox();
        internal readonly CheckBox chDetailResultsSLS_StressR = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_StressR = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_StressCheckR = new CheckBox();
        internal readonly CheckBox chDetailResultsSLS_StressCheckTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_StressCheckTendon = new CheckBox();
        internal readonly CheckBox chDetailResultsSLSPictureStrength_StressTendon = new CheckBox();

        public ProjectItemReportSetupView()
        {
            var panel = new StackPanel();
            foreach (var item in new System.Windows.UIElement[] { chDetailResults_TendonCaption,
                chDetailResultsPictureStrength_StrainCheckTendon, chDetailResultsPictureStrength_StressCheckTendon,
                chDetailResultsPictureStrength_StressTendon, chDetailResultsPictureStrength_StrainTendon,
                chDetailResultsSLS_StressC, chDetailResultsSLSPictureStrength_StressCheckC,
                chDetailResultsSLSPictureStrength_Stress1C, chDetailResultsSLS_StressR,
                chDetailResultsSLSPictureStrength_StressR, chDetailResultsSLSPictureStrength_StressCheckR,
                chDetailResultsSLS_StressCheckTendon, chDetailResultsSLSPictureStrength_StressCheckTendon,
                chDetailResultsSLSPictureStrength_StressTendon })
                panel.Children.Add(item);
            Content = panel;
        }
    }
}
