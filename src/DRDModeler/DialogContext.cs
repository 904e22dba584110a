using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler
{
    /// <summary>
    /// Resolves metadata tokens and assigns delegates that construct the resolved type to every
    /// static non-public field of the target type.
    /// </summary>
    internal class DialogContext
    {
        /// <summary>
        /// Sentinel compared against genericTypeToken to pick non-generic constructor resolution.
        /// </summary>
        private const int NoGenericType = 16777215;

        private static readonly ModuleHandle module;

        static DialogContext()
        {
            module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public DialogContext()
        {
        }

        public static void ListBuilder(int typeToken, int constructorToken, int genericTypeToken)
        {
            Type targetType = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
            ConstructorInfo targetConstructor;

            // A generic declaring type must be supplied for the constructor handle to resolve
            // against a closed type.
            if (genericTypeToken == NoGenericType)
            {
                targetConstructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken));
            }
            else
            {
                targetConstructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken), module.ResolveTypeHandle(genericTypeToken));
            }

            FieldInfo[] fields = targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);

            // Any exception for a field is swallowed, so that field keeps its previous value.
            foreach (FieldInfo field in fields)
            {
                try
                {
                    Delegate fieldDelegate = null;
                
                    ParameterInfo[] parameters = targetConstructor.GetParameters();
                    int paramCount = parameters.Length;
                    // Unlike the method wrapper there is no 'this' slot, so the argument indices
                    // equal the constructor parameter indices.
                    Type[] paramTypes = new Type[paramCount];
                    for (int i = 0; i < paramCount; i++)
                    {
                        paramTypes[i] = parameters[i].ParameterType;
                    }

                    // skipVisibility true lets the wrapper call non-public constructors.
                    DynamicMethod dynamicMethod = new DynamicMethod(
                        string.Empty,
                        targetConstructor.DeclaringType, // Return type is the declaring type
                        paramTypes,
                        targetType,
                        true);

                    ILGenerator il = dynamicMethod.GetILGenerator();

                    // Each argument is pushed in order. A parameterless constructor pushes nothing
                    // before Newobj.
                    if (paramCount > 0) il.Emit(OpCodes.Ldarg_0);
                    if (paramCount > 1) il.Emit(OpCodes.Ldarg_1);
                    if (paramCount > 2) il.Emit(OpCodes.Ldarg_2);
                    if (paramCount > 3) il.Emit(OpCodes.Ldarg_3);
                    // Ldarg_S limits the wrapper to 256 constructor parameters.
                    if (paramCount > 4)
                    {
                        for (int i = 4; i < paramCount; i++)
                        {
                            il.Emit(OpCodes.Ldarg_S, (byte)i);
                        }
                    }

                    il.Emit(OpCodes.Newobj, targetConstructor);
                    il.Emit(OpCodes.Ret);

                    fieldDelegate = dynamicMethod.CreateDelegate(targetType);
                    field.SetValue(null, fieldDelegate);
                }
                catch
                {
                }
            }
        }
    }
}
