/*
 * Stores an immutable row and column pair; the nested comparer lets hash-based collections treat
 * separate instances with equal coordinates as the same key.
 */
using System.Collections.Generic;

namespace Singletons
{
    internal class Cell2
    {
        private readonly int row;

        private readonly int column;

        internal Cell2(int row, int column)
        {
            this.row = row;
            this.column = column;
        }

        internal int Row => row;

        internal int Column => column;

        internal class CellComparer : IEqualityComparer<Cell2>
        {
            public bool Equals(Cell2 x, Cell2 y)
            {
                if (x.Row == y.Row)
                {
                    return x.Column == y.Column;
                }

                return false;
            }

            public int GetHashCode(Cell2 obj)
            {
                // Shifts the column 16 bits above the row, so row 3, column 2 gives 3 + 131072 =
                // 131075.
                return obj.Row + (obj.Column << 16);
            }
        }
    }
}
