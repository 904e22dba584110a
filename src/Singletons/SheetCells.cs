using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Cells of a sheet by row and column (both from 1); a cell is made when it is first
    /// addressed.
    /// </summary>
    public class SheetCells
    {
        private readonly Dictionary<(int Row, int Column), SheetCell> cells = new Dictionary<(int Row, int Column), SheetCell>();

        public SheetCell this[int row, int column]
        {
            get
            {
                if (!cells.TryGetValue((row, column), out SheetCell cell))
                {
                    cell = new SheetCell();
                    cells.Add((row, column), cell);
                }

                return cell;
            }
        }
    }
}
