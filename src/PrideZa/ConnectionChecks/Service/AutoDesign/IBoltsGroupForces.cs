/*
 * Bolt group loading: vertical and horizontal shear plus in-plane moment.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal interface IBoltsGroupForces
    {
        double VerticalShear { get; }
        double HorizontalShear { get; }
        double MomentInPlane { get; }
    }
}
