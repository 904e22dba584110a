/*
 * Describes the Advance Steel host to the plugin layer: its display name, one ApplicationBIM bound
 * to the dispatcher passed in, and the path of the ToolBridge executable.
 */
namespace PrideZa.AdvanceSteel
{
    using System.Windows.Threading;

    using PrideZa.Plugin;
    using System;

    public class PrideZaPluginFactory : IBIMPluginFactory
    {
        private readonly Dispatcher _dispatcher;
        private IApplicationBIM _app;

        public PrideZaPluginFactory(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public string FeaAppName
        {
            get
            {
                return "Advance Steel";
            }
        }

        /// <summary>
        /// The first call builds the ApplicationBIM, and later calls return that same instance.
        /// </summary>
        public IApplicationBIM Create()
        {
            if (_app == null)
            {
                _app = new ApplicationBIM(_dispatcher, true);
            }

            return _app;
        }

        public string PrideZaAppPath
        {
            get
            {
                // The path is built under the machine-wide common application data folder, so it
                // ends in PrideZa\PrideZa\ToolBridge.exe.
                string progFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string ideaDir = System.IO.Path.Combine(progFile, "PrideZa\\PrideZa");
                return System.IO.Path.Combine(ideaDir, @"ToolBridge.exe");
            }
        }
    }
}
