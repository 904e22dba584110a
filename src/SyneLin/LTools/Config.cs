/*
 * Implements IConfig with settings that the constructor starts as empty lists, zero, null or
 * false; HaspKeyAddress is not set there, so it stays null until it is assigned.
 */
using SyneLin.LToolLibrary;
using System.Collections.Generic;

namespace SyneLin.LTools
{
    internal class Config : IConfig
    {
        internal Config()
        {
            Disabled = new List<int>();
            CModules = new List<int>();
            LType = 0;
            Key = null;
            UseCModules = false;
            ShowDlg = false;
        }
        public int LType { get; set; }

        public List<int> Disabled { get; set; }

        public List<int> CModules { get; set; }

        public bool UseCModules { get; set; }

        public bool ShowDlg { get; set; }

        public string Key  { get; set; }

        public string HaspKeyAddress { get; set; }
    }
}
