/*
 * Groups one IBoltsPlacement into Rows by Columns with gaps between them, reporting overall bolt
 * count and plate dimensions.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsPlacementsGroup
    {
        IBoltsPlacement BoltsPlacement { get; }
        int Columns { get; }
        int Rows { get; }
        double GapBetweenColumns { get; }
        double GapBetweenRows { get; }
        int OverallNumberOfBolts { get; }
        double OverallPlateHeight { get; }
        double OverallPlateLength { get; }

    }
}
