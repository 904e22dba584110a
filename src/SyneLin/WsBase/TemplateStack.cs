using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Starts the licence protection service and passes it the licensed module details read from
	/// the licence component.
	/// </summary>
	internal sealed class TemplateStack : IDisposable
	{
	    private readonly int mv = 1;
		private bool activeVariable;

		private string mw;
		private object mx;
		private const int address = 80;
		private bool mz;
		/// <summary>
		/// mv keeps the result of DoInitialize, and Enable does nothing while it equals 1.
		/// </summary>
		public TemplateStack(string appName)
		{
			this.mw = this.NavigateBookmark(() => DomainResolver.NavigateBookmark(100));
			string text = this.NavigateBookmark(() => DomainResolver.NavigateBookmark(111));
			string directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + this.NavigateBookmark(() => DomainResolver.NavigateBookmark(126)) + text + this.NavigateBookmark(() => DomainResolver.NavigateBookmark(139));
			string ss = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.mv = DeploymentToken.DoInitialize(appName, ss, directoryPath);
		}
		/// <summary>
		/// Runs at most once. mz is set only after every call below succeeds, so an exception
		/// leaves a later call free to retry.
		/// </summary>
		public void Enable()
		{
			if (this.mz)
			{
				return;
			}
			if (this.mv != 1)
			{
				// Must run first because it fills mx, which ToggleAction and ExitResource read.
				this.NavigateBookmark();
				DeploymentToken.DoPhdl_RAIW(this.arf(), true);
				DeploymentToken.DoPhdl_RVLIW(this.ToggleAction(), true);
				DeploymentToken.DoPhdl_RPLIW(this.DisconnectPciture(), this.ExitResource(), true);
				DeploymentToken.DoPhdl_SDOTFA();
				DeploymentToken.DoPhdl_SAC(1);
				DeploymentToken.DoPhdl_StaCS();
				this.mz = true;
			}
		}
		
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void NavigateBookmark()
		{
			string arg = this.NavigateBookmark(() => DomainResolver.NavigateBookmark(146));
			string arg2 = this.NavigateBookmark(() => DomainResolver.NavigateBookmark(159));
			object value = EmulatorTable.NavigateBookmark(Disk.NavigateBookmark(MenuItemDictionary.NavigateBookmark(AssistantContext.NavigateBookmark(new string[]
			{
				arg2,
				arg,
				DialogConverter.NavigateBookmark(this.mw, 0, 2),
				DomainResolver.NavigateBookmark(95),
				arg2,
				this.NavigateBookmark(() => DomainResolver.NavigateBookmark(168))
			})), this.NavigateBookmark(() => DomainResolver.NavigateBookmark(179)), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), null);
			PropertyInfo property = Disk.NavigateBookmark(ActionList.NavigateBookmark(value), this.NavigateBookmark(() => DomainResolver.NavigateBookmark(196)), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			this.mx = EmulatorTable.NavigateBookmark(property, value);
		}
		
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string arf()
		{
			return string.Empty;
		}
		
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string ToggleAction()
		{
			StringBuilder stringBuilder = DomainToken.NavigateBookmark();
			IEnumerator<KeyValuePair<int, object>> enumerator = MemoryEditor.NavigateBookmark(this.mx as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (ResourceList.NavigateBookmark(enumerator))
				{
                    KeyValuePair<int, object> current = WindowManager.NavigateBookmark(enumerator);
                    int arg = NodeFactory.NavigateBookmark(ref current);
				    // Only keys from 860 through 2999 are written; both bounds are exclusive
				    // comparisons.
				    if (arg > NavigateBookmark(() => 859))
                    {   
                        if (NodeFactory.NavigateBookmark(ref current) < NavigateBookmark(() => 3000))
							{
								ComponentType.NavigateBookmark(stringBuilder, SymbolTable.NavigateBookmark(this.NavigateBookmark(() => DomainResolver.NavigateBookmark(205)), NodeFactory.NavigateBookmark(ref current), VectorConverter.NavigateBookmark(ref current)));
							}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					BitmapSettings.NavigateBookmark(enumerator);
				}
			}
			return AddinResolver.NavigateBookmark(stringBuilder);
		}
		
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string DisconnectPciture()
		{
			return string.Empty;
		}
		
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string ExitResource()
		{
			IDictionary<int, object> d = this.mx as IDictionary<int, object>;
			
			object value = null;
			// A nonzero entry at 1040 takes precedence over the 860/868 rule below. The value must
			// be a boxed uint or the unboxing throws.
			if (AssistantScope.NavigateBookmark(d, NavigateBookmark(() => 1040), ref value) && value != null && (uint)value > 0u)
			{
				return this.NavigateBookmark(() => DomainResolver.NavigateBookmark(224));
			}
			IDictionary<int, object> d2 = this.mx as IDictionary<int, object>;
			object obj = null;
			bool flag = AssistantScope.NavigateBookmark(d2, NavigateBookmark(() => 868), ref obj);
			IDictionary<int, object> d3 = this.mx as IDictionary<int, object>;
			object value2 = null;
			bool flag2 = AssistantScope.NavigateBookmark(d3, NavigateBookmark(() => 860), ref value2);
			// Applies only when entry 860 equals 1 and entry 868 is absent or null. A non-int
			// value at 860 makes the unboxing throw.
			if (value2 != null && (int)value2 == 1 && obj == null)
			{
				return this.NavigateBookmark(() => DomainResolver.NavigateBookmark(229));
			}
			// An empty string is returned when neither rule matches.
			return string.Empty;
		}
		
		/// <summary>
		/// The flag in the helper makes repeated Dispose calls do nothing after the first.
		/// </summary>
		public void Dispose()
		{
			this.NavigateBookmark(true);
			GC.SuppressFinalize(this);
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void NavigateBookmark(bool activeVariable)
		{
			if (this.activeVariable)
			{
				return;
			}
			// Cleanup runs only when called from Dispose; the flag is set either way.
			if (activeVariable)
			{
				PageContext.NavigateBookmark();
			}
			this.activeVariable = true;
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string NavigateBookmark(Func<string> activeVariable)
		{
			return TextFileSet.NavigateBookmark(activeVariable);
		}
		
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int NavigateBookmark(Func<int> activeVariable)
		{
			return TemplateTable.NavigateBookmark(activeVariable);
		}
	}
}
