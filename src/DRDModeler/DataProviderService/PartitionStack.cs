using System.Collections.Generic;
using SyneLin.LTools;
using SyneLin.LToolLibrary;

namespace DRDModeler.DataProviderService
{
    class PartitionStack : IConfig
    {
        /// <summary>
        /// Both lists start empty rather than null. HaspKeyAddress is not set here, so it stays
        /// null until assigned, and Key is null as well.
        /// </summary>
        internal PartitionStack()
        {
            Disabled = new List<int>();
            CModules = new List<int>();
            LType = 0;
            Key = null;
            UseCModules = false;
            ShowDlg = false;
        }

        /// <summary>
        /// Diff type.
        /// '0' - no cut, real values, '1' - no cut, 
        /// max min load rates, '2' - cut Nc, 3 - cut Nt
        /// </summary>
        public int LType { get; set; }

        /// <summary>
        /// Index of members that should be disabled for calculation.
        /// </summary>
        public List<int> Disabled { get; set; }

        public List<int> CModules { get; set; }

        /// <summary>
        /// Use dynamic libraries to calculation - cmodules.dll
        /// </summary>
        public bool UseCModules { get; set; }


        /// <summary>
        /// Show warning and error dialogs.
        /// </summary>
        public bool ShowDlg { get; set; }
        /// <summary>
        /// Key for identification user.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Address of HASP dongle key.
        /// </summary>
        public string HaspKeyAddress { get; set; }
    }

}
