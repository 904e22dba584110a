#pragma warning disable 1591

namespace FrameModeler.DataProviderService.Pilo.Report
{
    #line hidden
    using PrideZa.ReportTools;
    
    #line 1 "PiloEmptyReport.cshtml"
    using SyneLin.PiloModeler;
    
    #line default
    #line hidden
    
    #line 4 "PiloEmptyReport.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "PiloEmptyReport.cshtml"
    using OpenModel = SyneLin.OpenModel.Model;
    
    #line default
    #line hidden
    
    /// <summary>
    /// PiloEmptyReportView
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    internal class EmptyPiloReport : RazorGenerator.Templating.RazorTemplateBase
    {
        public PiloReportData Model { get; set; }

#line hidden

        public EmptyPiloReport()
        {
        }

        public override void Execute()
        {
WriteLiteral(@"<div class=""card pd-20 mg-20 pd-30-sm"">
<center><h2><b>Connection Data</b></h2></center>
");

WriteLiteral("\r\n");

WriteLiteral("</div> \r\n\r\n\r\n");

            
            #line 14 "PiloEmptyReport.cshtml"
Write(Html.Partial(
"OrthonormalComponentsForcePartial",
Model.ConnectionResult.CssData,
null
));

            
            #line default
            #line hidden
WriteLiteral("    <div><h2>No detailed report was set</h2>Please use <i>SetDetailedReportType" +
"</i> method to define connection report type.</div>\r\n");
        }
    }
}
#pragma warning restore 1591
