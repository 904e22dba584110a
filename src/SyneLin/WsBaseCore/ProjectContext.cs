/*
 * Sealed class containing one static field of its own type that stays null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class ProjectContext
    {
        protected internal static readonly ProjectContext queryDisposed;
    }
}
