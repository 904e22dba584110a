/*
 * Contract for showing a single-check project over a parent window.
 */
using GALVENO.Concrete.SingleCheckProject;
using System.Windows;

namespace RcsModule
{
    public interface IRcsController
    {
        NorriVio.Bootstrapper Bootstrapper { get; }

        /// <summary>
        /// Callers may omit cacheData, which then arrives as null.
        /// </summary>
        void ShowRcs(SingleCheckProject project, Window parentWindow, RcsCacheData cacheData = null);
    }
}
