using PrideZa.Diagnostics;
using PrideZa.Tekla;
using System.Windows;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Base for export actions; callers read only the boolean result.
    /// </summary>
    public abstract class ExportStrategy
    {
        /// <summary>
        /// Exports project
        /// </summary>
        /// <returns>TRUE - export successful, FALSE - export failed</returns>
        public abstract bool Export();
    }
}
