/*
 * Specializes ConverseFactory by giving it a fixed resource string and, in Init, registering this
 * instance with three holders so other code can reach it.
 */
using System;
using System.Collections.Generic;
using Singletons;

namespace PrideZa.Plugin.ConversionTables
{
    /// <summary>
    /// Provide conversion to Export connection model
    /// </summary>
    public class ConverseExportFactory : ConverseFactory
    {
        /// <summary>
        /// All arguments pass unchanged to the base; only the looked-up resource string is fixed
        /// here.
        /// </summary>
        public ConverseExportFactory(SyneLin.OpenModel.OpenModel openModel, IList<Tuple<string, string, string, string>> crossectionList, IList<Tuple<string, string, string>> materialList)
            : base(openModel, crossectionList, materialList, ConverseResources.GetString(6325))
        {
        }

        protected override void Init()
        {
            SingletonHolder96.Register(this);
            SingletonHolder1202.Register(this);
            InstanceHolder1304.Register(this);
        }
    }
}
