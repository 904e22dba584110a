using System;
using System.Collections.Generic;
using System.IO;
using PrideZa.Diagnostics;
namespace SyneLin.WsBase
{
	/// <summary>
	/// Reads licensed module flags from a dictionary exposed by the licence component that is
	/// loaded from the program's own folder.
	/// </summary>
	internal static class CheckModules
	{
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("mods", default(LoggerCreationOptions));
		/// <summary>
		/// True only when every listed module key has a nonzero flag. Returns false if the licence
		/// component yields no instance.
		/// </summary>
		internal static bool CheckLastRelease()
		{
			object dEInstance = CheckModules.GetDEInstance();
			if (dEInstance != null)
			{
				IDictionary<int, object> de = dEInstance as IDictionary<int, object>;
				// Checks run in this order and stop at the first unlicensed module, so later keys
				// are not looked up once one fails.
				if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 8)))
				{
					if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 16)))
					{
						if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 19)))
						{
							if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 33)))
							{
								if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 37)))
								{
									if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 41)))
									{
										if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 46)))
										{
											if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 48)))
											{
												if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 51)))
												{
													if (CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 53)))
													{
														return CheckModules.ModuleCheck(de, CheckModules.GetInt(() => 55));
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// Returns false when the licence instance is null. Otherwise the key is offset the same
		/// way as in ModuleCheck.
		/// </summary>
		internal static bool Check(int key)
		{
			object dEInstance = CheckModules.GetDEInstance();
			return dEInstance != null && CheckModules.ModuleCheck(dEInstance as IDictionary<int, object>, key);
		}
		/// <summary>
		/// Remove before Add replaces an existing entry; Add alone would throw on a duplicate key.
		/// Throws if the licence instance is null or is not an IDictionary&lt;int, object&gt;.
		/// </summary>
		internal static void Set(int key, object val)
		{
			IDictionary<int, object> dictionary = CheckModules.GetDEInstance() as IDictionary<int, object>;
			dictionary.Remove(CheckModules.GetInt(() => 1000) + key);
			dictionary.Add(CheckModules.GetInt(() => 1000) + key, val);
		}
		/// <summary>
		/// Flags are stored at key + 1000, so key 8 reads entry 1008. A missing entry counts as
		/// unlicensed. A present value that is not a boxed uint makes the unboxing throw.
		/// </summary>
		private static bool ModuleCheck(IDictionary<int, object> de, int key)
		{
			object obj = null;
			de.TryGetValue(CheckModules.GetInt(() => 1000) + key, out obj);
			return obj != null && (uint)obj != 0u;
		}
		/// <summary>
		/// Builds the folder path through UriBuilder and UnescapeDataString so escaped characters
		/// in the assembly location resolve to a real file path. The fragment is appended back so a
		/// '#' in the path is kept.
		/// </summary>
		internal static object GetDEInstance()
		{
            var enc = new MethodToken();
            UriBuilder uriBuilder = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().Location);
			// throwOnError is true, so a missing type throws instead of returning null; ignoreCase
			// is true.
			Type type = System.Reflection.Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path + uriBuilder.Fragment)) + CheckModules.GetStr(() => enc.NavigateBookmark(() => new byte[]
			{
				84,
				9,
				73,
				11,
				69,
				13,
				32,
				15,
				83,
				17,
				125,
				19,
				121,
				21,
				123,
				23,
				119,
				25,
				116,
				27,
				50,
				29,
				122,
				31,
				76,
				33,
				78,
				35
			}, 8, '\0'))).GetType(enc.NavigateBookmark(() => new byte[]
			{
				79,
				13,
				71,
				15,
				62,
				17,
				81,
				19,
				123,
				21,
				123,
				23,
				117,
				25,
				117,
				27,
				114,
				29,
				48,
				31,
				100,
				33,
				103,
				35
			}, 12, '\0'), true, true);
			// Static property, so it is read with a null target.
			object value = type.GetProperty(enc.NavigateBookmark(() => new byte[]
			{
				86,
				32,
				79,
				34,
				80,
				36,
				81,
				38,
				70,
				40,
				71,
				42,
				72,
				44,
				72,
				46
			}, 31, '\0')).GetValue(null, null);
			return value.GetType().GetProperty(enc.NavigateBookmark(() => new byte[]
			{
				91,
				32,
				64,
				34,
				87,
				36,
				68,
				38
			}, 31, '\0')).GetValue(value);
		}
		private static string GetStr(Func<string> source)
		{
			return source();
		}
		private static int GetInt(Func<int> source)
		{
			return source();
		}
		
	}
}
