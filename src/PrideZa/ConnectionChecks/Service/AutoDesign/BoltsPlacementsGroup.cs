/*
 * Describes one bolt plate layout repeated in a grid of plate rows and columns separated by gaps.
 * It derives the total bolt count and the overall height and length of the whole arrangement.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal class BoltsPlacementsGroup : IBoltsPlacementsGroup
    {
        public BoltsPlacementsGroup(IBoltsPlacement boltsPlacement, int rows, int columns, double gapBetweenRows, double gapBetweenColumns)
        {
            this.BoltsPlacement = boltsPlacement;
            this.Rows = rows;
            this.Columns = columns;
            this.GapBetweenRows = gapBetweenRows;
            this.GapBetweenColumns = gapBetweenColumns;
        }

        public IBoltsPlacement BoltsPlacement { get; private set; }

        public int Rows { get; private set; }

        public int Columns { get; private set; }

        public double GapBetweenRows { get; private set; }

        public double GapBetweenColumns { get; private set; }

        public int OverallNumberOfBolts
        {
            get
            {
                // Every plate carries the same layout, e.g. 4 bolts per plate in 2 rows by 3
                // columns gives 24.
                return this.BoltsPlacement.NumberOfBolts * this.Rows * this.Columns;
            }
        }

        public double OverallPlateHeight
        {
            get
            {
                // Gaps lie only between plates, hence Rows minus one: 2 rows of height 200 with a
                // 20 gap span 420.
                var gapHeight = (this.Rows - 1) * this.GapBetweenRows;
                var platesHeights = this.Rows * this.BoltsPlacement.PlateHeight;
                return gapHeight + platesHeights;
            }
        }

        public double OverallPlateLength
        {
            get
            {
                // Same rule along the length: 3 columns of length 120 with a 30 gap span 420.
                var gapLength = (this.Columns - 1) * this.GapBetweenColumns;
                var platesLengths = this.Columns * this.BoltsPlacement.PlateLength;
                return gapLength + platesLengths;
            }
        }
    }
}
