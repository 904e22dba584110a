using System.Reflection;
using System.Reflection.Emit;

namespace ConModeler
{
	internal class MenuItemTree
	{
		private static readonly int nodeCollection;

		private static readonly int syncObjectAvailable;

		private static readonly int lastUri;

		private static readonly int firstOutput;

		private static readonly int pathMap;

		private static readonly int containerEnabled;

		private static readonly int addressID;

		private static readonly int wrapperPosition;

		private static readonly int generatorHandle;

		private static readonly int generatorCache;

		private static readonly int reasonList;

		private static readonly int wrapperDisposed;

		private static readonly int reasonHeader;

		private static readonly int timerList;

		private static readonly int containerCache;

		private static readonly int nodeInitialized;

		private static readonly int optionsAvailable;

		private static readonly int nextLog;

		private static readonly int firstName;

		private static readonly int timerLength;

		private static readonly global::System.ModuleHandle namesAvailable;

		private int ViewDialog
		{
			get
			{
				return 1;
			}
		}

		static MenuItemTree()
		{
			if (typeof(global::System.MulticastDelegate) != null)
			{
				// Captured once, so every ChangeForm call resolves tokens against the same module.
				namesAvailable = global::System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public MenuItemTree()
		{
		}

		/// <summary>
		/// Resolves the metadata tokens against this assembly's first module and assigns the target
		/// method to every static non-public field of the resolved type. A resolution failure
		/// propagates to the caller; a field that cannot be bound is skipped.
		/// </summary>
		public static void ChangeForm(int nodeCollection, int syncObjectAvailable, int lastUri)
		{
			global::System.Type typeFromHandle;
			MethodInfo method;
			try
			{
				global::System.ModuleHandle moduleHandle = namesAvailable;
				typeFromHandle = global::System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(nodeCollection));
				// With the value 16777215 the method is resolved without a type context. Any other
				// value is resolved as a type handle, which lets a method declared on a generic
				// type be resolved.
				if (lastUri == 16777215)
				{
					moduleHandle = namesAvailable;
					method = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(syncObjectAvailable));
				}
				else
				{
					moduleHandle = namesAvailable;
					method = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(syncObjectAvailable), namesAvailable.ResolveTypeHandle(lastUri));
				}
			}
			catch (global::System.Exception)
			{
				throw;
			}
			FieldInfo[] fields = typeFromHandle.GetFields(global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				DynamicMethod dynamicMethod;
				global::System.Delegate proxy;
				// An exception while binding one field leaves that field unchanged and moves on to
				// the next.
				try
				{
					if (method.IsStatic)
					{
						proxy = global::System.Delegate.CreateDelegate(fields[i].FieldType, method);
					}
					else
					{
						ParameterInfo[] parameters = method.GetParameters();
						int num = parameters.Length + 1;
						global::System.Type[] array = new global::System.Type[num];
						// The stub's first argument is the receiver. A value-type receiver must
						// arrive by reference so the call acts on the caller's instance and not on
						// a copy.
						if (method.DeclaringType.IsValueType)
						{
							array[0] = method.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(object);
						}
						for (int j = 1; j < num; j++)
						{
							array[j] = parameters[j - 1].ParameterType;
						}
						// The stub is owned by the resolved type and skips visibility checks, so
						// it can call non-public targets.
						dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, array, typeFromHandle, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
						if (num > 1)
						{
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						if (num > 2)
						{
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						if (num > 3)
						{
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						// Ldarg_0 to Ldarg_3 cover the first four arguments; the rest use the
						// short form, so at most 256 arguments fit.
						if (num > 4)
						{
							for (int k = 4; k < num; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// The opcode depends on the field's access flags, not on the method.
						iLGenerator.Emit(fields[i].IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
						iLGenerator.Emit(OpCodes.Ret);
						proxy = dynamicMethod.CreateDelegate(typeFromHandle);
					}
					fields[i].SetValue(null, proxy);
				}
				catch (global::System.Exception)
				{
				}
			}
		}
	}
}
