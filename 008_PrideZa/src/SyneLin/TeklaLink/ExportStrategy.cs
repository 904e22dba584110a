/*
 * Declares the abstract base class whose Export reports success as a bool.
 */
namespace SyneLin.TeklaLink
{
    public abstract class ExportStrategy
    {
        public abstract bool Export();
    }
}
