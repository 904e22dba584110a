using System.Collections.Generic;
using SyneLin.LTools;

namespace PrideZa.SMember
{
	/// <summary>
	/// Licence and module settings held through IConfig. The constructor sets empty lists, zero,
	/// null and false through helper calls.
	/// </summary>
	class VectorEditor : IConfig
	{
		int reasonCache;
		/// <summary>
		/// Stores the IDs of modules that are switched off.
		/// </summary>
		List<int> qf;          // Disabled modules
		List<int> captionCache;
        bool qg;
        bool qh;
        string qi;
		string qj;
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal VectorEditor()
		{
			EmulatorEventArgs.TogglePlugin(this, new List<int>());
			PartitionContext.TogglePlugin(this, new List<int>());
			PackageEditor.TogglePlugin(this, 0);
			EditorService.TogglePlugin(this, null);
			ConditionToken.TogglePlugin(this, false);
			StoreManager.TogglePlugin(this, false);
		}
		public int LType
		{
			get { return reasonCache; }
			set { reasonCache = value; }
		}
		public List<int> Disabled
		{
			get { return qf; }
			set { qf = value; }
		}
		/// <summary>
		/// The CModules list is only meant to apply when UseCModules is true.
		/// </summary>
		public List<int> CModules
		{
			get { return captionCache; }
			set { captionCache = value; }
		}
		public bool UseCModules
		{
		    get { return qg; }
		    set { qg = value; }
		}
		public bool ShowDlg
		{
		    get { return qh; }
		    set { qh = value; }
		}
		public string Key
		{
		    get { return qi; }
		    set { qi = value; }
		}
		public string HaspKeyAddress
		{
			get { return qj; }
			set { qj = value; }
		}
	}
}
