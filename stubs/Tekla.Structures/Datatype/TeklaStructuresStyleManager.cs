// Stands in for the Tekla Structures API's style manager that gives a plug-in's WPF window the
// program's look (host program's API, not rebuilt): there is no program's look here, so it only
// keeps the windows it was asked to adapt.
using System.Collections.Generic;
using System.Windows;

namespace Tekla.Structures.Datatype
{
    public class TeklaStructuresStyleManager
    {
        public static TeklaStructuresStyleManager Instance { get; } = new TeklaStructuresStyleManager();

        public List<Window> AdaptedWindows { get; } = new List<Window>();

        public void AdaptStyleToTeklaStructures(Window window)
        {
            if (window != null && !AdaptedWindows.Contains(window))
            {
                AdaptedWindows.Add(window);
            }
        }
    }
}
