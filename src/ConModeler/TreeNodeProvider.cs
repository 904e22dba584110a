using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ConModeler
{
	class TreeNodeProvider
	{
		private static readonly ModuleHandle namesAvailable;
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

		/// <summary>
		/// Caches this assembly's first module handle; ViewDialog resolves every token it receives
		/// against it.
		/// </summary>
		static TreeNodeProvider()
		{
			if (typeof(MulticastDelegate) != null)
			{
				namesAvailable = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void ViewDialog(int nodeCollection, int syncObjectAvailable, int lastUri)
		{
			var type = Type.GetTypeFromHandle(namesAvailable.ResolveTypeHandle(nodeCollection));
			// A lastUri of 0x00FFFFFF means no type context; any other value is a type token used
			// when resolving the constructor.
			var constructorInfo = (ConstructorInfo)((lastUri == 0x00FFFFFF) ? MethodBase.GetMethodFromHandle(namesAvailable.ResolveMethodHandle(syncObjectAvailable)) : MethodBase.GetMethodFromHandle(namesAvailable.ResolveMethodHandle(syncObjectAvailable), namesAvailable.ResolveTypeHandle(lastUri)));
			// Every static non-public field of the resolved type gets a delegate to the same
			// constructor.
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (var fieldInfo in fields)
			{
				// If any step fails, that field keeps its value and the loop moves to the next
				// field.
				try
				{
					var parameters = constructorInfo.GetParameters();
					int size = parameters.Length;
					var type2 = new Type[size];
					for (int i = 0; i < size; i++)
					{
						type2[i] = parameters[i].ParameterType;
					}
					// Takes the constructor's parameter types in order and returns the new object;
					// owned by the resolved type, skipping visibility checks.
					var dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, type2, type, true);
					var ilgenerator = dynamicMethod.GetILGenerator();
					// The first four arguments use dedicated opcodes; later ones load by index.
					if (size > 0)
					{
						ilgenerator.Emit(OpCodes.Ldarg_0);
					}
					if (size > 1)
					{
						ilgenerator.Emit(OpCodes.Ldarg_1);
					}
					if (size > 2)
					{
						ilgenerator.Emit(OpCodes.Ldarg_2);
					}
					if (size > 3)
					{
						ilgenerator.Emit(OpCodes.Ldarg_3);
					}
					if (size > 4)
					{
						for (int j = 4; j < size; j++)
						{
							ilgenerator.Emit(OpCodes.Ldarg_S, (byte)j);
						}
					}
					ilgenerator.Emit(OpCodes.Newobj, constructorInfo);
					ilgenerator.Emit(OpCodes.Ret);
					// The resolved type must be a delegate type matching the constructor's
					// signature.
					var value = dynamicMethod.CreateDelegate(type);
					fieldInfo.SetValue(null, value);
				}
				catch
				{
				}
			}
		}
	}
}
