namespace PrideZa.Structure
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Reflection;
	using System.Reflection.Emit;

	#endregion Using Directives

	/// <summary>
	/// Binds static delegate fields of a type to constructors resolved from metadata tokens
	/// </summary>
	internal class AspectTree
	{
		#region Fields

		private static readonly ModuleHandle moduleHandle;

		#endregion Fields

		#region Constructors

		static AspectTree()
		{
			// Tokens are resolved only against the first module of this assembly.
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Assigns a delegate creating an instance through the resolved constructor to every static non-public field of the resolved type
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

				// 0x00ffffff means there is no generic declaring-type context. Any other value
				// supplies the type used to close the constructor.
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
					Int32 count = parameters.Length;
					Type[] parameterTypes = new Type[count];

					for (Int32 i = 0; i < count; ++i)
					{
						parameterTypes[i] = parameters[i].ParameterType;
					}

					// The dynamic method returns the constructed type and takes exactly the
					// constructor's parameters, with no receiver.
					DynamicMethod dynamicmethod = new DynamicMethod(String.Empty, targetConstructor.DeclaringType, parameterTypes, targetType, true);
					ILGenerator ilgenerator = dynamicmethod.GetILGenerator();

					// Each argument is loaded in order. With zero parameters nothing is loaded
					// before newobj.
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

					// Newobj allocates a fresh instance and runs the constructor on it.
					ilgenerator.Emit(OpCodes.Newobj, targetConstructor);
					ilgenerator.Emit(OpCodes.Ret);

					// targetType must be a delegate type whose signature matches the constructor's
					// parameters and declaring type.
					Delegate action = dynamicmethod.CreateDelegate(targetType);

					// Exceptions per field are ignored, so fields with mismatched delegate types
					// stay unassigned.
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
