namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Rectangular grid of bolts centred in a plate: the edge distances are what the plate leaves
    /// beyond the pitches, split evenly on both sides.
    /// </summary>
    internal class BoltsPlacement : IBoltsPlacement
    {
        public BoltsPlacement(double plateHeight, double plateLength, int rows, int columns, double spacing)
        {
            this.PlateHeight = plateHeight;
            this.PlateLength = plateLength;
            this.Rows = rows;
            this.Columns = columns;
            this.Spacing = spacing;
        }

        public double PlateHeight { get; }
        public double PlateLength { get; }
        public int Rows { get; }
        public int Columns { get; }
        public double Spacing { get; }
        public double EdgeDistanceVertical => (this.PlateHeight - ((this.Rows - 1) * this.Spacing)) / 2;
        public double EdgeDistanceHorizontal => (this.PlateLength - ((this.Columns - 1) * this.Spacing)) / 2;
        public int NumberOfBolts => this.Rows * this.Columns;
    }
}
