using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler
{
    /// <summary>
    /// Resolves metadata tokens in this assembly's first module and assigns delegates that call the
    /// resolved method to every static non-public field of the resolved type.
    /// </summary>
    internal class MethodHelper
    {
        /// <summary>
        /// Sentinel compared against genericTypeToken to pick non-generic method resolution.
        /// </summary>
        private const int NoGenericType = 16777215;

        private static readonly ModuleHandle module;

        static MethodHelper()
        {
            // Module index 0 is the manifest module, so tokens are only valid against this
            // assembly's own metadata.
            module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public MethodHelper()
        {
        }

        public static void ReplaceMenuItem(int typeToken, int methodToken, int genericTypeToken)
        {
            Type targetType = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
            System.Reflection.MethodInfo targetMethod;

            // A generic declaring type must be given as context for the method handle to resolve
            // to a closed method.
            if (genericTypeToken == NoGenericType)
            {
                targetMethod = (System.Reflection.MethodInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken));
            }
            else
            {
                targetMethod = (System.Reflection.MethodInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken), module.ResolveTypeHandle(genericTypeToken));
            }

            FieldInfo[] fields = targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);

            // Each field is handled independently, and any failure leaves that field unchanged
            // without stopping the loop.
            foreach (FieldInfo field in fields)
            {
                try
                {
                    Delegate fieldDelegate = null;
                    if (targetMethod.IsStatic)
                    {
                        // Static targets bind directly, so the field's delegate type must match
                        // the method signature.
                        fieldDelegate = Delegate.CreateDelegate(field.FieldType, targetMethod);
                    }
                    else
                    {
                        // Instance method - create DynamicMethod for wrapper
                        ParameterInfo[] parameters = targetMethod.GetParameters();
                        int argCount = parameters.Length + 1; // +1 for 'this'
                        Type[] argTypes = new Type[argCount];
                        // Value-type instance methods need a managed pointer as 'this', while
                        // reference types take it as object.
                        if (targetMethod.DeclaringType.IsValueType)
                        {
                            argTypes[0] = targetMethod.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            argTypes[0] = typeof(object);
                        }
                        // Shifts the parameter types by one slot because slot 0 holds 'this'. For
                        // example, two parameters give argTypes [this, p0, p1].
                        for (int i = 1; i < argCount; i++)
                        {
                            argTypes[i] = parameters[i - 1].ParameterType;
                        }
                        // Owning the method by targetType with skipVisibility true lets the
                        // wrapper call members that are not accessible from here.
                        DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, targetMethod.ReturnType, argTypes, targetType, true);
                        ILGenerator il = dynamicMethod.GetILGenerator();

                        il.Emit(OpCodes.Ldarg_0);
                        if (argCount > 1) il.Emit(OpCodes.Ldarg_1);
                        if (argCount > 2) il.Emit(OpCodes.Ldarg_2);
                        if (argCount > 3) il.Emit(OpCodes.Ldarg_3);
                        // Ldarg_S takes a byte index, so this wrapper supports at most 256
                        // arguments including 'this'.
                        if (argCount > 4)
                        {
                            for (int i = 4; i < argCount; i++)
                            {
                                il.Emit(OpCodes.Ldarg_S, (byte)i);
                            }
                        }
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
                        il.Emit(OpCodes.Ret);

                        fieldDelegate = dynamicMethod.CreateDelegate(targetType);
                    }
                    field.SetValue(null, fieldDelegate);
                }
                catch
                {
                }
            }
        }
    }
}
