// Stands in for Prism's logger contract (Prism.Logging); the callers only pass it on.
namespace Prism.Logging
{
    public interface ILoggerFacade
    {
    }
}
