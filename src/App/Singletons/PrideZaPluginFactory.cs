/*
 * Implements IBIMPluginFactory by returning the IApplicationBIM instance given to the constructor.
 * It also reports a fixed application name and the path of an executable beside the running
 * assembly.
 */
using PrideZa.Plugin;
using PrideZa.BimImporter;
using Tekla.Structures.Model;

namespace App.Singletons
{
    class PrideZaPluginFactory : IBIMPluginFactory
    {
        private readonly IApplicationBIM application;

        public PrideZaPluginFactory(IApplicationBIM app)
        {
            application = app;
        }

        public string FeaAppName
        {
            get
            {
                return "PrideZa.TeklaCBFEM";
            }
        }

        public string PrideZaAppPath
        {
            get
            {
                // The executable is expected in the same folder as this assembly; a null directory
                // raises FileNotFoundException.
                string runPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                if (runPath == null)
                {
                    throw new System.IO.FileNotFoundException("Missing connection plugin application");
                }
                return System.IO.Path.Combine(runPath, "PrideZa.TeklaCBFEM.exe");
            }
        }

        /// <summary>
        /// Returns the same instance on every call and builds nothing new.
        /// </summary>
        public IApplicationBIM Create()
        {
            return application;
        }
    }
}
