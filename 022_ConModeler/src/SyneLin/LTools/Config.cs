/*
 * Holds settings for an IConfig: a type number, two integer lists, two flags and two strings. The
 * constructor hands the new instance to six helper calls, each with one starting value: two new
 * empty lists, then zero, null, false and false.
 */
using System.Collections.Generic;
using ConModeler.DataProviderService;

namespace SyneLin.LTools
{
	internal class Config : IConfig
	{
		public int LType { get; set; }

		public List<int> Disabled { get; set; }

		public List<int> CModules { get; set; }

		public bool UseCModules { get; set; }

		public bool ShowDlg { get; set; }

		public string Key { get; set; }

		public string HaspKeyAddress { get; set; }

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal Config()
		{
			AspectStream.ChangeAddin(this, new List<int>());
			PathSettings.ChangeAddin(this, new List<int>());
			StoreScope.ChangeAddin(this, 0);
			EditorContext.ChangeAddin(this, null);
			OptionsLoader.ChangeAddin(this, false);
			ImageEventArgs.ChangeAddin(this, false);
		}
	}
}
