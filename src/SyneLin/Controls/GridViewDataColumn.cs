namespace SyneLin.Controls
{
    /// <summary>Grid data column of the suite's result tables, matched by binding path or header.</summary>
    public class GridViewDataColumn : Telerik.Windows.Controls.GridViewDataColumn
    {
    }
}
