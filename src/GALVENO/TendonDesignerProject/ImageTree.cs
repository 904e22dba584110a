/*
 * Fills the non-public static fields of a delegate type with delegates built at run time. Each
 * delegate runs a chosen constructor on an instance passed by reference. Metadata tokens select
 * the delegate type and the constructor, plus an optional declaring type. They are resolved
 * against a module handle that the static constructor captures once.
 */
namespace GALVENO.TendonDesignerProject
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    internal class ImageTree
    {
        private static readonly System.ModuleHandle moduleHandle;

        static ImageTree()
        {
            if ((object)typeof(MulticastDelegate) != null)
            {
                // Every token passed to DisposeXmlFile is resolved in the first module of the
                // executing assembly.
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public ImageTree()
        {
        }

        public static void DisposeXmlFile(int uriCollection, int reasonInitialized, int urlLength)
        {
            ModuleHandle module = ImageTree.moduleHandle;
            Type targetType = Type.GetTypeFromHandle(module.ResolveTypeHandle(uriCollection));
            MethodBase method;
            // With 0xffffff the method token is resolved alone. Any other value is resolved as a
            // type token and passed as the declaring type, which generic declaring types need.
            if (urlLength == 0xffffff)
            {
                method = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(reasonInitialized));
            }
            else
            {
                method = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(reasonInitialized), module.ResolveTypeHandle(urlLength));
            }
            // The cast sits outside the try, so a method that is not a constructor throws to the
            // caller.
            ConstructorInfo constructor = (ConstructorInfo)method;

            foreach (FieldInfo field in targetType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                try
                {
                    ParameterInfo[] parameters = constructor.GetParameters();
                    // Argument 0 is the by-ref instance. For example, a two-parameter constructor
                    // gives length 3 with types [ref Decl, p0, p1], and the IL loads Ldarg_0,
                    // Ldarg_1 and Ldarg_2.
                    int length = parameters.Length + 1;
                    Type[] parameterTypes = new Type[length];
                    parameterTypes[0] = constructor.DeclaringType.MakeByRefType();
                    for (int i = 1; i < length; i++)
                    {
                        parameterTypes[i] = parameters[i - 1].ParameterType;
                    }
                    // Making targetType the owner and passing true lets the IL skip visibility
                    // checks and reach non-public constructors.
                    DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, parameterTypes, targetType, true);
                    ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                    if (length > 0)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_0);
                    }
                    if (length > 1)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_1);
                    }
                    if (length > 2)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_2);
                    }
                    if (length > 3)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_3);
                    }
                    if (length > 4)
                    {
                        for (int j = 4; j < length; j++)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_S, (byte)j);
                        }
                    }
                    // Call on a constructor runs it on the address in argument 0 instead of
                    // allocating a new object.
                    iLGenerator.Emit(OpCodes.Call, constructor);
                    iLGenerator.Emit(OpCodes.Ret);
                    Delegate proxy = dynamicMethod.CreateDelegate(targetType);
                    // A failure for one field is dropped, and the loop moves on to the next field.
                    field.SetValue(null, proxy);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
