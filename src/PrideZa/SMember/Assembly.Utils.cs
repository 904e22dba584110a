using System;
using System.Reflection;
using System.Reflection.Emit;

#pragma warning disable 1591

namespace PrideZa.SMember
{
	/// <summary>
	/// Fills the delegate fields of a proxy type with delegates that call a target method resolved
	/// by metadata token.
	/// </summary>
	class XmlFileTree
	{
		static readonly int reasonCache;
		static readonly int captionCache;
		static readonly int reasonSet;
		static readonly int lastAddress;
		static readonly int variableEnabled;
		static readonly int cancelHandle;
		static readonly int nextLine;
		static readonly int uriMap;
		static readonly int versionHeader;
		static readonly int childNames;
		static readonly int lastVariable;
		static readonly int currentReason;
		static readonly int nameToken;
		static readonly int activeWindow;
		static readonly int parentLog;
		static readonly int currentUserData;
		static readonly int categoryCache;
		static readonly int cancelID;
		static readonly int childUri;
		static readonly int rootId;
		static readonly System.ModuleHandle qe;
		static XmlFileTree() {
			// Binds to the first module of the executing assembly, so every token passed in must
			// belong to that module.
			if (typeof(MulticastDelegate) != null) qe = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}
		public XmlFileTree() { }
		int TogglePlugin
		{
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// The first argument is the proxy type token and the second is the method token. A third
		/// argument of 0xffffff means the method's declaring type is not generic. Any other value
		/// is a type token used to resolve the method on that generic type.
		/// </summary>
		public static void QuotePackage(int reasonCache, int captionCache, int reasonSet)
		{
			System.Type type;
			MethodInfo method;
			try
			{
				object obj;
				var reasonSet1 = qe;
				type = Type.GetTypeFromHandle(reasonSet1.ResolveTypeHandle(reasonCache));
				if (reasonSet == 0xffffff)
				{
					var reasonSet2 = qe;
					obj = MethodBase.GetMethodFromHandle(reasonSet2.ResolveMethodHandle(captionCache));
				}
				else
				{
					var reasonSet4 = qe;
					obj = MethodBase.GetMethodFromHandle(reasonSet4.ResolveMethodHandle(captionCache), qe.ResolveTypeHandle(reasonSet));
				}
				method = (MethodInfo)obj;
			}
			catch (Exception)
			{
				throw;
			}
			// All non-public static fields of the proxy type are given the same target. A field
			// whose delegate cannot be created is skipped without an error.
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (FieldInfo field in fields)
			{
				try
				{
					Delegate d;
					// Instance methods get a wrapper whose first parameter is the receiver. Value
					// types take it by reference so the call acts on the caller's copy.
					if (method.IsStatic)
					{
						d = Delegate.CreateDelegate(field.FieldType, method);
					}
					else
					{
						ParameterInfo[] ps = method.GetParameters();
						int capacity = ps.Length + 1;
						Type[] t = new Type[capacity];
						if (method.DeclaringType.IsValueType)
						{
							t[0] = method.DeclaringType.MakeByRefType();
						}
						else
						{
							t[0] = typeof(object);
						}
						for (int i = 1; i < capacity; i++)
						{
							t[i] = ps[i - 1].ParameterType;
						}
						// Owning the method by the proxy type with skipVisibility=true allows
						// calls to non-public targets.
						DynamicMethod dm = new DynamicMethod(string.Empty, method.ReturnType, t, type, true);
						var il = dm.GetILGenerator();
						il.Emit(OpCodes.Ldarg_0);
						if (capacity > 1) il.Emit(OpCodes.Ldarg_1);
						if (capacity > 2) il.Emit(OpCodes.Ldarg_2);
						if (capacity > 3) il.Emit(OpCodes.Ldarg_3);
						if (capacity > 4)
						{
							for (int i = 4; i < capacity; i++)
							{
								il.Emit(OpCodes.Ldarg_S, (byte)i);
							}
						}
						// A field marked FamilyOrAssembly selects callvirt (virtual dispatch); any
						// other field selects a direct call.
						il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
						il.Emit(OpCodes.Ret);

						d = dm.CreateDelegate(type);
					}

					field.SetValue(null, d);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
