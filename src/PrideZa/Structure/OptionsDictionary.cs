namespace PrideZa.Structure
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Reflection;
	using System.Reflection.Emit;

	#endregion Using Directives

	/// <summary>
	/// Binds static delegate fields of a type to constructor calls on existing instances resolved from metadata tokens
	/// </summary>
	internal class OptionsDictionary
	{
		#region Fields

		private static readonly ModuleHandle moduleHandle;

		#endregion Fields

		#region Constructors

		static OptionsDictionary()
		{
			// Tokens are resolved only against the first module of this assembly.
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Assigns a delegate invoking the resolved constructor on a referenced instance to every static non-public field of the resolved type
		/// </summary>
		/// <param name="containerInstance">The metadata token of the type holding the delegate fields.</param>
		/// <param name="addressCache">The metadata token of the target constructor.</param>
		/// <param name="activeCategory">The metadata token of the declaring type, or 0x00ffffff if none.</param>
		public static void ListPlugin(int containerInstance, int addressCache, int activeCategory)
		{
			Type targetType;
			ConstructorInfo targetConstructor;
			try
			{
				targetType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(containerInstance));
				// 0x00ffffff means there is no generic declaring-type context for the constructor.
				if (activeCategory == 0x00ffffff)
				{
					targetConstructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(addressCache));
				}
				else
				{
					targetConstructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(addressCache), moduleHandle.ResolveTypeHandle(activeCategory));
				}
			}
			catch (Exception)
			{
				throw;
			}

			FieldInfo[] fields = targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (FieldInfo field in fields)
			{
				try
				{
					ParameterInfo[] parameters = targetConstructor.GetParameters();
					Int32 count = parameters.Length + 1;
					Type[] parameterTypes = new Type[count];
					// Argument 0 is a reference to existing storage, so the constructor
					// reinitializes it in place instead of allocating.
					parameterTypes[0] = targetConstructor.DeclaringType.MakeByRefType();
					for (Int32 i = 1; i < count; ++i)
					{
						parameterTypes[i] = parameters[i - 1].ParameterType;
					}

					// The return type is null because the constructor runs only for its effect on
					// the referenced instance.
					DynamicMethod dynamicmethod = new DynamicMethod(String.Empty, null, parameterTypes, targetType, true);
					ILGenerator ilgenerator = dynamicmethod.GetILGenerator();
					// count is always at least 1 here, so the reference argument is always loaded
					// first.
					if (count > 0)
					{
						ilgenerator.Emit(OpCodes.Ldarg_0);
					}

					if (count > 1)
					{
						ilgenerator.Emit(OpCodes.Ldarg_1);
					}

					if (count > 2)
					{
						ilgenerator.Emit(OpCodes.Ldarg_2);
					}

					if (count > 3)
					{
						ilgenerator.Emit(OpCodes.Ldarg_3);
					}

					if (count > 4)
					{
						for (Int32 i = 4; i < count; ++i)
						{
							ilgenerator.Emit(OpCodes.Ldarg_S, (Byte)i);
						}
					}

					// Call, not newobj, runs the constructor against the supplied reference
					// without creating a new object.
					ilgenerator.Emit(OpCodes.Call, targetConstructor);
					ilgenerator.Emit(OpCodes.Ret);

					Delegate action = dynamicmethod.CreateDelegate(targetType);
					// Exceptions per field are ignored, so a field with an incompatible delegate
					// type keeps its previous value.
					field.SetValue(null, action);
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion Methods
	}
}
