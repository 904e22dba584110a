/*
 * Horizon spacing settings; FineGrid is read-only, unlike the other three values.
 */
using GALVENO.HandlerBase;

namespace GALVENO.GADrawingEntities
{
    public interface IHorizonSettings
    {
        double Spacing { get; set; }
        double AngularSpacing { get; set; }
        double FineGrid { get; }
        bool ShowFineGrid { get; set; }
    }
}
