using System;
using System.Reflection;

namespace SyneLin.WsBaseCore
{
	internal static class StubResolver
	{
		private static object licensingProxy;

		/// <summary>
		/// The lock object is created once for the class and guards the lazy load of the licensing
		/// proxy.
		/// </summary>
		private static readonly object syncRoot = AddinLayout.HideStream();

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private static object InvokeLicensing(string methodName, object[] args)
		{
			// The double null check loads the library once even when several threads call at the
			// same time. If loading throws, the proxy stays null and the next call tries again.
			if (licensingProxy == null)
			{
				object lockObject = syncRoot;
				bool lockTaken = false;
				try
				{
					ComponentOptions.HideStream(lockObject, ref lockTaken);
					if (licensingProxy == null)
					{
						// The library is looked for in the directory of this component's own
						// location.
						UriBuilder uriBuilder = PcitureLayout.HideStream(ContextSerializer.HideStream(ComponentSerializer.HideStream()));
						string directory = CommandConverter.HideStream(OptionsManager.HideStream(DomainDesigner.HideStream(FormEventArgs.HideStream(uriBuilder), ActivatorStack.HideStream(uriBuilder))));
						string defaultSuffix = ResolveText(() => WindowConverter.HideStream(236));
						string baseName = ResolveText(() => WindowConverter.HideStream(251));
						string platformSuffix = ResolveText(() => WindowConverter.HideStream(258));
						Assembly assembly;
						// This check picks the platform-specific file name; otherwise the default
						// suffix is used. Both use the same directory and base name.
						if (DomainProvider.HideStream())
						{
							assembly = MethodFactory.HideStream(BitmapTree.HideStream(directory, ResolveText(() => WindowConverter.HideStream(281)), baseName, platformSuffix));
						}
						else
						{
							assembly = MethodFactory.HideStream(BitmapTree.HideStream(directory, ResolveText(() => WindowConverter.HideStream(281)), baseName, defaultSuffix));
						}
						// The proxy is the type found in the loaded assembly; its name is made
						// from the base name between two fixed parts.
						licensingProxy = NodeList.HideStream(assembly, SymbolToken.HideStream(ResolveText(() => WindowConverter.HideStream(296)), baseName, ResolveText(() => WindowConverter.HideStream(309))));
					}
				}
				finally
				{
					if (lockTaken)
					{
						ToolboxEventArgs.HideStream(lockObject);
					}
				}
			}
			// Each call looks up a public static method by name on the proxy type. A null argument
			// array is for methods with no parameters.
			return DiskTree.HideStream(FileQueue.HideStream(PackageLoader.HideStream(licensingProxy), methodName, BindingFlags.Static | BindingFlags.Public), licensingProxy, args);
		}

		public static int DoInitialize(string product, string ver, string storage)
		{
			// Every wrapper casts the result to int, so the library method must return an int or
			// the cast throws.
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(316)), new object[3] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(341)), new object[1] { arg });
		}

		public static int DoPhdl_StaCS()
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(362)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(387)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(412)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(437)), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(464)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(487)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)InvokeLicensing(ResolveText(() => WindowConverter.HideStream(512)), new object[3] { msg, name, overwrite });
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private static string ResolveText(Func<string> source)
		{
			return FileSet.HideStream(source);
		}
	}
}
