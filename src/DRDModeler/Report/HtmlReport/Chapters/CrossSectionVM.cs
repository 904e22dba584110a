/*
 * Holds the name, material, master and picture strings of one cross-section for an HTML report
 * chapter; the constructor fills all four, and each can be changed afterward.
 */
namespace DRDModeler.Report.HtmlReport.Chapters
{
    public class CrossSectionVM
    {
        public CrossSectionVM(string name, string material, string master, string picture)
        {
            CSSName = name;
            CSSMaterial = material;
            CSSMaster = master;
            CSSPicture = picture;
        }

        public string CSSName { get; set; }
        public string CSSMaterial { get; set; }
        public string CSSMaster { get; set; }
        public string CSSPicture { get; set; }
    }
}
