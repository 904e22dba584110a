/*
 * Horizon setup view model contract that mirrors the IHorizonSettings members. It adds a settable
 * flag that controls whether angular spacing can be shown.
 */
using Ci.UI.ViewModel;

namespace GALVENO.HandlerBase
{
    public interface IHorizonSetupViewModel
    {
        double Spacing { get; set; }
        double AngularSpacing { get; set; }
        double FineGrid { get; }
        bool ShowFineGrid { get; set; }
        bool CanShowAngularSpacing { get; set; }
    }
}
