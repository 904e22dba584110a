/*
 * Forwards a set of static integer entry points to one object that is built once and then cached
 * in licenseObject. The first call creates that object under a lock with a null check on both
 * sides of the lock. To do so it derives a directory string from a UriBuilder and picks one of two
 * assembly paths by a boolean check. It then loads that assembly and gets the object from it. Each
 * public method passes a method name and its arguments to one dispatcher, which reflects over the
 * cached object's type for a public static method and casts the returned object to int.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace ValroTra
{
	internal static class ActivityManager
	{
		/// <summary>
		/// Null until the first successful build; after that every dispatch shares this one object.
		/// </summary>
		private static object licenseObject;
		private static readonly object syncRoot = MenuHelper.RebuildBookmark();
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static object RebuildBookmark(string methodName, object[] arguments)
		{
			// Outer check lets every call after the first skip the lock.
			if (ActivityManager.licenseObject == null)
			{
				object lockObject = ActivityManager.syncRoot;
				// Passed by ref so the finally block releases the lock only if it was actually
				// acquired.
				bool lockTaken = false;
				try
				{
					XmlFileResolver.RebuildBookmark(lockObject, ref lockTaken);
					// Checked again inside the lock because another thread may have built the
					// object while this one waited.
					if (ActivityManager.licenseObject == null)
					{
						System.UriBuilder uriBuilder = StubLayout.RebuildBookmark(ConfigOptions.RebuildBookmark(ToolbarQueue.RebuildBookmark()));
						// The result is computed from two values read from the same UriBuilder and
						// is the first segment of both candidate assembly paths.
						string text = PathResolver.RebuildBookmark(FunctionStack.RebuildBookmark(PaneInfo.RebuildBookmark(QueueSerializer.RebuildBookmark(uriBuilder), AspectSite.RebuildBookmark(uriBuilder))));
						string fallbackName = ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50315));
						string libraryName = ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50330));
						string platformName = ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50337));
						Assembly assembly;
						// Both paths share text, the 50360 string and libraryName; only the last
						// segment differs, platformName when the check is true and fallbackName
						// otherwise.
						if (ServerFactory.RebuildBookmark())
						{
							assembly = ControlEditor.RebuildBookmark(CommandEditor.RebuildBookmark(text, ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50360)), libraryName, platformName));
						}
						else
						{
							assembly = ControlEditor.RebuildBookmark(CommandEditor.RebuildBookmark(text, ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50360)), libraryName, fallbackName));
						}
						// The field is assigned only after the assembly and object are obtained,
						// so if any step above throws it stays null and the next call retries the
						// whole build.
						ActivityManager.licenseObject = DirectoryStream.RebuildBookmark(assembly, PcitureManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50375)), libraryName, ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50388))));
					}
				}
				finally
				{
					if (lockTaken)
					{
						RegistryEditor.RebuildBookmark(lockObject);
					}
				}
			}
			// The lookup uses the cached object's type with Static | Public flags, and the result
			// is invoked with the object and the arguments.
			return VectorCollection.RebuildBookmark(ViewInvoker.RebuildBookmark(DatabaseEventArgs.RebuildBookmark(ActivityManager.licenseObject), methodName, BindingFlags.Static | BindingFlags.Public), ActivityManager.licenseObject, arguments);
		}
		public static int DoInitialize(string product, string ver, string storage)
		{
			// Arguments are passed in the order product, ver, storage; a null or non-int return
			// makes the cast throw.
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50395)), new object[]
			{
				product,
				ver,
				storage
			});
		}
		public static int DoPhdl_SAC(int arg)
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50420)), new object[]
			{
				arg
			});
		}
		public static int DoPhdl_StaCS()
		{
			// The parameterless entry points pass null as the argument array.
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50441)), null);
		}
		public static int DoPhdl_StoCS()
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50466)), null);
		}
		public static int DoPhdl_SDOTF()
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50491)), null);
		}
		public static int DoPhdl_SDOTFA()
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50516)), null);
		}
		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50543)), new object[]
			{
				msg,
				overwrite
			});
		}
		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50566)), new object[]
			{
				msg,
				overwrite
			});
		}
		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)ActivityManager.RebuildBookmark(ActivityManager.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50591)), new object[]
			{
				msg,
				name,
				overwrite
			});
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static string RebuildBookmark(Func<string> reasonMap)
		{
			return ConnectionCollection.RebuildBookmark(reasonMap);
		}
	}
}
