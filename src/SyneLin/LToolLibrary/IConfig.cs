using System.Collections.Generic;

namespace SyneLin.LToolLibrary
{
	/// <summary>
	/// Licence configuration read by the licence tools: licence type, key and the modules
	/// disabled or checked out.
	/// </summary>
	public interface IConfig
	{
		int LType { get; set; }

		List<int> Disabled { get; set; }

		List<int> CModules { get; set; }

		bool UseCModules { get; set; }

		bool ShowDlg { get; set; }

		string Key { get; set; }

		string HaspKeyAddress { get; set; }
	}
}
