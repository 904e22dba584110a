/*
 * Contract for view models that activate, refresh and deactivate their views.
 */
namespace GALVENO.CommonServices
{
    public interface IServiceViewModel
    {
        void ActivateViews();
        void Refresh();
        void DeactivateViews();
    }
}
