namespace SyneLin.Controls
{
    /// <summary>Grid data column whose cell value is shown through the converter of its binding.</summary>
    public class GridViewConvertDataColumn : Telerik.Windows.Controls.GridViewDataColumn
    {
    }
}
