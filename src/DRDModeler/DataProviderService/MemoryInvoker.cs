using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler.DataProviderService;

/// <summary>
/// Binds static delegate fields of a type to constructors, both resolved from metadata tokens of
/// the first module of this assembly.
/// </summary>
internal class MemoryInvoker
{
	static MemoryInvoker()
	{
		if (typeof(MulticastDelegate) != null)
		{
			// All later token lookups go through this handle, so every token passed in must belong
			// to this module.
			timerLength = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}
	}

	public static void ChangePage(int nodeCollection, int syncObjectAvailable, int lastUri)
	{
		Type type;
		ConstructorInfo constructorInfo;
		try
		{
			type = Type.GetTypeFromHandle(MemoryInvoker.timerLength.ResolveTypeHandle(nodeCollection));
			// The value 16777215 means the constructor is resolved without a declaring type
			// handle; any other value is resolved as a type token for a generic declaring type.
			if (lastUri == 16777215)
			{
				constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(MemoryInvoker.timerLength.ResolveMethodHandle(syncObjectAvailable));
			}
			else
			{
				constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(MemoryInvoker.timerLength.ResolveMethodHandle(syncObjectAvailable), MemoryInvoker.timerLength.ResolveTypeHandle(lastUri));
			}
		}
		catch (Exception)
		{
			throw;
		}
		FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
		foreach (FieldInfo fieldInfo in fields)
		{
			try
			{
				ParameterInfo[] parameters = constructorInfo.GetParameters();
				int num = parameters.Length + 1;
				Type[] array = new Type[num];
				// The first argument is the instance passed by reference, so the delegate type
				// must take it as its first parameter.
				array[0] = constructorInfo.DeclaringType.MakeByRefType();
				for (int j = 1; j < num; j++)
				{
					array[j] = parameters[j - 1].ParameterType;
				}
				// The dynamic method is owned by the target type with visibility checks skipped,
				// so non-public constructors can be called.
				DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array, type, true);
				ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
				if (num > 0)
				{
					ilgenerator.Emit(OpCodes.Ldarg_0);
				}
				if (num > 1)
				{
					ilgenerator.Emit(OpCodes.Ldarg_1);
				}
				if (num > 2)
				{
					ilgenerator.Emit(OpCodes.Ldarg_2);
				}
				if (num > 3)
				{
					ilgenerator.Emit(OpCodes.Ldarg_3);
				}
				if (num > 4)
				{
					// Arguments from index 4 on have no short opcode; for example, three
					// constructor parameters give four arguments and stop at Ldarg_3.
					for (int k = 4; k < num; k++)
					{
						ilgenerator.Emit(OpCodes.Ldarg_S, (byte)k);
					}
				}
				ilgenerator.Emit(OpCodes.Call, constructorInfo);
				ilgenerator.Emit(OpCodes.Ret);
				Delegate @delegate = dynamicMethod.CreateDelegate(type);
				// A field whose delegate type does not match the signature fails in CreateDelegate
				// and is skipped.
				fieldInfo.SetValue(null, @delegate);
			}
			catch (Exception)
			{
			}
		}
	}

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

	private static readonly int wrapper;

	private static readonly int timerList;

	private static readonly int containerCache;

	private static readonly int nodeInitialized;

	private static readonly int optionsAvailable;

	private static readonly int nextLog;

	private static readonly int firstName;

	private static readonly ModuleHandle timerLength;
}
