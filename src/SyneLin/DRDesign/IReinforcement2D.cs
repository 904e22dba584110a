using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    public interface IReinforcement2D
    {
        int Id { get; }

        string Name { get; }

        string Label { get; }

        IPolyLine2D Polyline { get; }

        double BarDiameter { get; }

        double Diameter { get; }

        double Area { get; }

        double TotalArea { get; }

        double DistanceBetweenBars { get; }

        Vector Direction { get; }

        double Force { get; }

        int OperationId { get; }
    }
}
