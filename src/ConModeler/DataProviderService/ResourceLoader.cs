/*
 * Declares a sealed internal class holding one static readonly field of its own type.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ResourceLoader
    {
        internal static readonly ResourceLoader addressID;
    }
}
