namespace PrideZa.Structure
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Reflection;
	using System.Reflection.Emit;

	#endregion Using Directives

	/// <summary>
	/// Binds static delegate fields of a type to methods resolved from metadata tokens
	/// </summary>
	internal class CommandManager
	{
		#region Fields

		private static readonly ModuleHandle moduleHandle;

		#endregion Fields

		#region Constructors

		static CommandManager()
		{
			// Tokens are resolved only against the first module of this assembly, so tokens from
			// any other module fail to resolve.
			moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Assigns a delegate calling the resolved method to every static non-public field of the resolved type
		/// </summary>
		/// <param name="containerInstance">The metadata token of the type holding the delegate fields.</param>
		/// <param name="addressCache">The metadata token of the target method.</param>
		/// <param name="activeCategory">The metadata token of the declaring type, or 0x00ffffff if none.</param>
		public static void UpdatePage(int containerInstance, int addressCache, int activeCategory)
		{
			Type targetType;
			MethodInfo targetMethod;
			try
			{
				targetType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(containerInstance));

				// 0x00ffffff marks that no generic declaring-type context is given. Any other
				// value is resolved as a type token to close over generic parameters.
				if (activeCategory == 0x00ffffff)
				{
					targetMethod = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(addressCache));
				}
				else
				{
					targetMethod = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(addressCache), moduleHandle.ResolveTypeHandle(activeCategory));
				}
			}
			catch (Exception)
			{
				throw;
			}

			// Every static non-public field receives a delegate. Fields whose type does not match
			// the method fail and are skipped.
			FieldInfo[] fields = targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);

			foreach (FieldInfo field in fields)
			{
				try
				{
					Delegate action;

					if (targetMethod.IsStatic)
					{
						action = Delegate.CreateDelegate(field.FieldType, targetMethod);
					}
					else
					{
						ParameterInfo[] parameters = targetMethod.GetParameters();
						Int32 count = parameters.Length + 1;
						Type[] parameterTypes = new Type[count];

						// An instance method on a value type needs its receiver by reference.
						// Reference types are passed as object.
						if (targetMethod.DeclaringType.IsValueType)
						{
							parameterTypes[0] = targetMethod.DeclaringType.MakeByRefType();
						}
						else
						{
							parameterTypes[0] = typeof(Object);
						}

						for (Int32 i = 1; i < count; ++i)
						{
							parameterTypes[i] = parameters[i - 1].ParameterType;
						}

						// Owning the method with targetType and skipping visibility checks lets it
						// call non-public members.
						DynamicMethod dynamicmethod = new DynamicMethod(String.Empty, targetMethod.ReturnType, parameterTypes, targetType, true);
						ILGenerator ilgenerator = dynamicmethod.GetILGenerator();

						// The receiver is always argument 0, so the arguments load in order. For
						// example, a two-parameter method has count 3 and loads arguments 0
						// through 2.
						ilgenerator.Emit(OpCodes.Ldarg_0);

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

						// The field's accessibility, not the method, decides between a virtual and
						// a direct call.
						ilgenerator.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
						ilgenerator.Emit(OpCodes.Ret);

						// The delegate is created with targetType as its delegate type, so
						// targetType must itself be a delegate type matching the signature.
						action = dynamicmethod.CreateDelegate(targetType);
					}

					// Failures for one field are swallowed, so the remaining fields are still
					// assigned.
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
