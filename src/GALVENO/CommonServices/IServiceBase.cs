/*
 * Declares a single Start entry point that service implementations provide.
 */
namespace GALVENO.CommonServices
{
    public interface IServiceBase
    {
        void Start();
    }
}
