/*
 * Reads module flags from a dictionary exposed by an assembly that is loaded at runtime from the
 * executing assembly's folder. The file, type and property names are kept as XOR-hidden byte
 * arrays and decoded by StringEncoder. Each module key is stored at 1000 plus its number, and a
 * module counts as enabled only when that entry exists and holds a non-zero uint. Check tests one
 * key, CheckLastRelease requires all eleven listed keys and Set replaces an entry, each fetching
 * the dictionary again through GetDEInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SyneLin.LTools;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase
{
    internal static class CheckModules
    {
        static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("mods");

        internal static bool CheckLastRelease()
        {
            object _de = GetDEInstance();
            if (_de != null)
            {
                // If the object is not an IDictionary<int, object>, deDic is null and the first
                // ModuleCheck throws when it calls TryGetValue.
                IDictionary<int, object> deDic = _de as IDictionary<int, object>;
                //1
                if (ModuleCheck(deDic, GetInt(() => 8)))
                {
                    //2
                    if (ModuleCheck(deDic, GetInt(() => 16)))
                    {
                        //3
                        if (ModuleCheck(deDic, GetInt(() => 19)))
                        {
                            //4
                            if (ModuleCheck(deDic, GetInt(() => 33)))
                            {
                                //5
                                if (ModuleCheck(deDic, GetInt(() => 37)))
                                {
                                    //6
                                    if (ModuleCheck(deDic, GetInt(() => 41)))
                                    {
                                        //7
                                        if (ModuleCheck(deDic, GetInt(() => 46)))
                                        {
                                            //8
                                            if (ModuleCheck(deDic, GetInt(() => 48)))
                                            {
                                                //9
                                                if (ModuleCheck(deDic, GetInt(() => 51)))
                                                {
                                                    //10
                                                    if (ModuleCheck(deDic, GetInt(() => 53)))
                                                    {
                                                        //11
                                                        if (ModuleCheck(deDic, GetInt(() => 55)))
                                                        {
                                                            // This line is reached only when all eleven keys, 8
                                                            // through 55, pass. The first key that is missing or
                                                            // zero skips to return false.
                                                            return true;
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
                }
                return false;
            }
            return false;
        }

        internal static bool Check(int key)
        {
            object _de = GetDEInstance();
            return _de == null ? false : ModuleCheck(_de as IDictionary<int, object>, key);
        }

        internal static void Set(int key, object val)
        {
            var _de = GetDEInstance() as IDictionary<int, object>;
            // Remove followed by Add replaces any existing value. Example: Set(8, 1u) stores under
            // 1008, and Check(8) then returns true. Set(8, 1) instead boxes an int, which the uint
            // unboxing in ModuleCheck rejects with InvalidCastException.
            _de.Remove(GetInt(() => 1000) + key);
            _de.Add(GetInt(() => 1000) + key, val);
        }

        private static bool ModuleCheck(IDictionary<int, object> de, int key)
        {
            object _m = null;
            de.TryGetValue(GetInt(() => 1000) + key, out _m);
            // A missing key leaves _m null and reads as disabled. A present value must be a boxed
            // uint for this cast to succeed.
            if (_m == null || (uint)(_m) == 0)
            {
                return false;
            }
            return true;
        }

        internal static object GetDEInstance()
        {
            var enc = new SyneLin.LTools.StringEncoder();
            // Path and Fragment are joined and unescaped to rebuild the folder from the URI form
            // of Location. The decoded file name is appended straight to that folder, with no
            // separator added.
            var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().Location);
            var m = Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path + uriBuilder.Fragment)) + GetStr(() => enc.Decrypt(() => new byte[] { 84, 9, 73, 11, 69, 13, 32, 15, 83, 17, 125, 19, 121, 21, 123, 23, 119, 25, 116, 27, 50, 29, 122, 31, 76, 33, 78, 35 }, 8))).
                            GetType(enc.Decrypt(() => new byte[] { 79, 13, 71, 15, 62, 17, 81, 19, 123, 21, 123, 23, 117, 25, 117, 27, 114, 29, 48, 31, 100, 33, 103, 35 }, 12), true, true).
                            GetProperty(enc.Decrypt(() => new byte[] { 86, 32, 79, 34, 80, 36, 81, 38, 70, 40, 71, 42, 72, 44, 72, 46 }, 31)).
                            GetValue(null, null);

            // The type lookup throws when the type is missing and ignores case. The static
            // property is read without a target, and a property of that value yields the
            // dictionary.
            return ((m.GetType()).GetProperty(enc.Decrypt(() => new byte[] { 91, 32, 64, 34, 87, 36, 68, 38 }, 31)).GetValue(m, null));
        }

        private static string GetStr(Func<string> source)
        {
            // GetStr and GetInt only invoke the delegate and return its result.
            return source();
        }

        private static int GetInt(Func<int> source)
        {
            return source();
        }
    }
}
