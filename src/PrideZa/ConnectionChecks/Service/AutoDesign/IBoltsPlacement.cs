/*
 * One bolt pattern: plate size, rows, columns, a single spacing, vertical and horizontal edge
 * distances, and bolt count.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsPlacement
    {
        double PlateHeight { get; }
        double PlateLength { get; }
        int Rows { get; }
        int Columns { get; }
        double Spacing { get; }
        double EdgeDistanceVertical { get; }
        double EdgeDistanceHorizontal { get; }
        int NumberOfBolts { get; }
    }
}
