namespace SyneLin.WsLibCssService.Gcss.Report.Views
{
    using System.Web;
    
    /// <summary>Class representing the template</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.2.0.0")]
    internal class StressResults
    {
        /// <summary>Executes the template</summary>
        public static System.Web.WebPages.HelperResult WriteStressPointsTable()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                }
            );
        }
    }
}
