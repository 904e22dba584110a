/*
 * Builds the Report ribbon tab: the title and a visibility flag are set through base-class calls,
 * then two commands with small and large images are added.
 */
using Telerik.Windows.Controls.Docking;
using System.Windows.Controls;
using System.Windows;
using SyneLin.WsBase.Properties;

namespace SyneLin.WsBase.ToolBar
{
    public class RibbonTabGrReport : RibbonTabGrBase
    {
        public RibbonTabGrReport()
        {
            // Report
            this.SetTitle( WsBase.Properties.Resources.Report );
            // The flag name and value are literal strings, not resource entries.
            this.SetVisibilityFlag("FlagGroupe", "Report");

            AddChildrenCommand("reportSetupBtn", "SetupReport", WsBase.Properties.Resources.ReportSetup, WsBase.Properties.Resources.ReportSetupTT, ImagePath("document_add_16.png"), ImagePath("document_add_32.png"));

            AddChildrenCommand("createReportBtn", "GoReport", WsBase.Properties.Resources.GoReport, WsBase.Properties.Resources.GoReportTT, ImagePath("document_16.png"), ImagePath("document_32.png"));
            
        }

    }
}
