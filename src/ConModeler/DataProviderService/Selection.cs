/*
 * Declares three sealed internal classes, each with one static readonly field of its own type and
 * no methods.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SelectionConverter
    {
        internal static readonly SelectionConverter addressID;
    }
    internal sealed class SelectionOptions
    {
        protected internal static readonly SelectionOptions addressID;
    }
    internal sealed class SelectionQueue
    {
        internal static readonly SelectionQueue addressID;
    }
}
