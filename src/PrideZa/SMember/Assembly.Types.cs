using System;
using System.Reflection;
using System.Reflection.Emit;

#pragma warning disable 1591

namespace PrideZa.SMember
{
	/// <summary>
	/// Fills the delegate fields of a proxy type with factory delegates that call a constructor
	/// resolved by metadata token.
	/// </summary>
	class FileList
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
		static readonly System.ModuleHandle qk;
		static FileList() {
			if (typeof(MulticastDelegate) != null) qk = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}
		public FileList() { }
		/// <summary>
		/// The arguments mean the same as in XmlFileTree.QuotePackage, but the resolved member must
		/// be a ConstructorInfo or the cast throws.
		/// </summary>
		public static void TogglePlugin(int reasonCache, int captionCache, int reasonSet)
		{
			System.Type type;
			ConstructorInfo constructor;
			try
			{
				object obj;
				var reasonSet1 = qk;
				type = Type.GetTypeFromHandle(reasonSet1.ResolveTypeHandle(reasonCache));
				if (reasonSet == 0xffffff)
				{
					var reasonSet2 = qk;
					obj = MethodBase.GetMethodFromHandle(reasonSet2.ResolveMethodHandle(captionCache));
				}
				else
				{
					var reasonSet4 = qk;
					obj = MethodBase.GetMethodFromHandle(reasonSet4.ResolveMethodHandle(captionCache), qk.ResolveTypeHandle(reasonSet));
				}
				constructor = (ConstructorInfo)obj;
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fs = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (FieldInfo f in fs)
			{
				try
				{
					// The wrapper takes exactly the constructor's parameters and returns the new
					// object through newobj. Unlike the method proxy, there is no receiver
					// argument.
					ParameterInfo[] ps = constructor.GetParameters();
					int capacity = ps.Length;
					Type[] t = new Type[capacity];
					for (int i = 0; i < capacity; i++)
					{
						t[i] = ps[i].ParameterType;
					}
					DynamicMethod d = new DynamicMethod(string.Empty, constructor.DeclaringType, t, type, true);
					var il = d.GetILGenerator();
					// ldarg_0 is only emitted when there is at least one parameter, because a
					// static wrapper's first argument is a real parameter.
					if (capacity > 0) il.Emit(OpCodes.Ldarg_0);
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
					il.Emit(OpCodes.Newobj, constructor);
					il.Emit(OpCodes.Ret);
					Delegate c = d.CreateDelegate(type);
					// Failures for a single field are swallowed, which leaves that field null.
					f.SetValue(null, c);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
