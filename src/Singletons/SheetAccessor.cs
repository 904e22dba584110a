namespace Singletons
{
    /// <summary>
    /// One sheet of a workbook being written: its name and its cells, addressed by row and column
    /// (both from 1).
    /// </summary>
    public class SheetAccessor
    {
        public SheetAccessor(string name = null)
        {
            Name = name;
            Cells = new SheetCells();
        }

        /// <summary>Name of the sheet (its tab).</summary>
        public string Name { get; set; }

        /// <summary>The cells written so far.</summary>
        public SheetCells Cells { get; }
    }
}
