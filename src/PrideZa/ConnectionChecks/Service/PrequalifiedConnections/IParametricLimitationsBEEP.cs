/*
 * Parameter limits as named (min, max) tuples covering beam flange thickness and width, beam
 * depth, end plate thickness and width, and horizontal and vertical bolt distances.
 */
namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IParametricLimitationsBEEP
    {
        (double min, double max) FlangeThicknessLimits { get; }
        (double min, double max) FlangeWidthLimits { get; }
        (double min, double max) BeamDepthLimits { get; }
        (double min, double max) EndPlateThicknessLimits { get; }
        (double min, double max) EndPlateWidthLimits { get; }
        (double min, double max) BoltsHorizontalDistanceBetweenLimits { get; }
        (double min, double max) BoltsVerticalDistanceFromLimits { get; }
        (double min, double max) BoltsVerticalDistanceBetweenLimits { get; }
    }
}
