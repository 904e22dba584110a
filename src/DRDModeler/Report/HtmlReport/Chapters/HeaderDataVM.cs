/*
 * Turns one header data record into a report row by copying its name and check value, then
 * choosing a status icon from its calculation state, its check value against the limit, and its
 * applied-load flag.
 */
using DRDModeler.DRDPlugIn;
using DRDModeler.DRDPlugIn.DRDPlugIn.Report;
using DRDModeler.Report.HtmlReport.Chapters;
using PrideZa.ReportTools;

namespace DRDModeler.Report.HtmlReport.Chapters
{
  internal class HeaderDataVM
  {
    private string ImgQuery = "onebit_37.png";
    private string ImgOk = "onebit_34.png";
    private string ImgNotOk = "onebit_35.png";
    private string ImgWarning = "onebit_36.png";

    public HeaderDataVM(DRDHeaderData dRDHeaderData)
    {
      Name = dRDHeaderData.Name;
      Utilization = dRDHeaderData.CheckValue;

      // A null or false IsCalculated gives the query icon, and the early return skips the limit
      // comparison.
      if (dRDHeaderData.IsCalculated == null || (dRDHeaderData.IsCalculated != null && !(bool)dRDHeaderData.IsCalculated))
      {
        CheckValue = BuildImgPath(ImgQuery);
        return;
      }
      // Values up to 0.00001 above the limit still pass: check value 1.000005 against limit 1.0
      // leaves 0.000005.
      if ((dRDHeaderData.CheckValue - dRDHeaderData.LimitCheckValue) < 0.00001)
      {
        // Within the limit, any NotAppliedAllLoad value other than false gives the warning icon
        // instead of the OK icon.
        if (dRDHeaderData.NotAppliedAllLoad == false)
        {
          CheckValue = BuildImgPath(ImgOk);
        }
        else
        {
          CheckValue = BuildImgPath(ImgWarning);
        }
      }
      else
      {
        CheckValue = BuildImgPath(ImgNotOk);
      }
    }

    public string Name { get; set; }
    public double Utilization { get; set; }
    public string CheckValue { get; set; }

    private string BuildImgPath(string imgName)
    {
      return ProtocolHelpers.WriteImg(imgName, "", "", "", "");
    }
  }
}
