/*
 * Declares an asynchronous contract for application startup, which yields a result, and for exit
 * with a code.
 */
using System.Threading.Tasks;

namespace PrideZa
{
    public interface IAsyncApplication
    {
        Task<OnStartupResult> OnStartupAsync();

        Task OnExitAsync(int exitCode);
    }
}
