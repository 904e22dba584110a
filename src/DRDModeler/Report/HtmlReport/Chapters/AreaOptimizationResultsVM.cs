/*
 * Holds one row of area optimization results for the HTML report: an id, an item name and an area,
 * all set together.
 */
namespace DRDModeler.Report.HtmlReport.Chapters
{
    using DRDModeler.DRDPlugIn;

    public class AreaOptimizationResultsVM
    {
        public AreaOptimizationResultsVM(int id, string itemName, double area)
        {
            this.Id = id;
            this.ItemName = itemName;
            this.Area = area;
        }

        public int Id { get; set; }

        public double Area { get; set; }

        public string ItemName { get; set; }
    }
}
