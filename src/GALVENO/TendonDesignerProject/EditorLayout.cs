/*
 * Binds the static delegate fields of a type, found by metadata token, to a method also found by
 * token. ResolveBitmap resolves both through the module handle captured by the static constructor,
 * then fills each static non-public field of that type. A static method becomes a delegate
 * directly, while an instance method is wrapped in a generated stub that takes the target as its
 * first argument. A field that cannot be filled is skipped, so one bad field does not stop the
 * rest.
 */
namespace GALVENO.TendonDesignerProject
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;

    internal class EditorLayout
    {
        private static readonly int uriCollection;
        private static readonly int reasonInitialized;
        private static readonly int urlLength;
        private static readonly int parentLog;
        private static readonly int userDataEnabled;
        private static readonly int optionsInitialized;
        private static readonly int dataLength;
        private static readonly int keywordsDisposed;
        private static readonly int optionsDisposed;
        private static readonly int dataInitialized;
        private static readonly int filterDisposed;
        private static readonly int versionCache;
        private static readonly int captionCache;
        private static readonly int idID;
        private static readonly int currentHandler;
        private static readonly int activeSet;
        private static readonly int wrapperCount;
        private static readonly int childContainer;
        private static readonly int lockPosition;
        private static readonly int activeFilter;
        /// <summary>
        /// Handle of the first module of the executing assembly, set once in the static
        /// constructor. Every token passed to ResolveBitmap is resolved against this module.
        /// </summary>
        private static readonly ModuleHandle pathEnabled;

        static EditorLayout()
        {
            if (typeof(MulticastDelegate) != null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                pathEnabled = executingAssembly.GetModules()[0].ModuleHandle;
            }
        }

        public EditorLayout()
        {
        }

        private int DisposeXmlFile
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// uriCollection is the type token and reasonInitialized the method token. urlLength is
        /// either 0xffffff or a type token giving the context for resolving the method.
        /// </summary>
        public static void ResolveBitmap(int uriCollection, int reasonInitialized, int urlLength)
        {
            MethodInfo methodInfo;
            Type typeFromHandle;
            try
            {
                ModuleHandle typeModule = EditorLayout.pathEnabled;
                typeFromHandle = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(uriCollection));
                // With 0xffffff the method is resolved without a declaring type. Any other value
                // is resolved to a type handle and passed as context, which
                // MethodBase.GetMethodFromHandle needs for methods of generic types.
                if (urlLength == 0xffffff)
                {
                    ModuleHandle methodModule = EditorLayout.pathEnabled;
                    methodInfo = (MethodInfo) MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(reasonInitialized));
                }
                else
                {
                    ModuleHandle methodModule = EditorLayout.pathEnabled;
                    methodInfo = (MethodInfo) MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(reasonInitialized), EditorLayout.pathEnabled.ResolveTypeHandle(urlLength));
                }
            }
            catch (Exception)
            {
                // Token failures propagate to the caller, unlike the per-field failures below,
                // which are swallowed.
                throw;
            }
            FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            int index = 0;
            int num3 = fields.Length;
            while (index < num3)
            {
                FieldInfo info2 = fields[index];
                try
                {
                    Delegate delegate2;
                    // A static method needs no adapter, so the delegate is created straight from
                    // the field's type and the method.
                    if (methodInfo.IsStatic)
                    {
                        delegate2 = Delegate.CreateDelegate(info2.FieldType, methodInfo);
                    }
                    else
                    {
                        ParameterInfo[] parameters = methodInfo.GetParameters();
                        int length = parameters.Length;
                        // The stub takes one extra leading parameter for the target. For a method
                        // with two parameters num5 is 3, and parameterTypes holds the target type
                        // followed by the two parameter types.
                        int num5 = length + 1;
                        Type[] parameterTypes = new Type[num5];
                        // A value-type target is taken by reference so the call acts on the
                        // caller's value, not a boxed copy. A reference-type target is taken as
                        // object.
                        if (methodInfo.DeclaringType.IsValueType)
                        {
                            parameterTypes[0] = methodInfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            parameterTypes[0] = typeof(object);
                        }
                        for (int i = 1; i < num5; i++)
                        {
                            parameterTypes[i] = parameters[i - 1].ParameterType;
                        }
                        // The final true skips visibility checks, so the stub can call non-public
                        // members. The stub is associated with the resolved type.
                        DynamicMethod method = new DynamicMethod(string.Empty, methodInfo.ReturnType, parameterTypes, typeFromHandle, true);
                        ILGenerator iLGenerator = method.GetILGenerator();
                        // Arguments are pushed in order, with short forms for the first four and
                        // Ldarg_S for the rest. For num5 = 6 that is Ldarg_0 to Ldarg_3, then
                        // Ldarg_S 4 and Ldarg_S 5.
                        iLGenerator.Emit(OpCodes.Ldarg_0);
                        if (num5 > 1)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_1);
                        }
                        if (num5 > 2)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_2);
                        }
                        if (num5 > 3)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_3);
                        }
                        if (num5 > 4)
                        {
                            for (int i = 4; i < num5; i++)
                            {
                                iLGenerator.Emit(OpCodes.Ldarg_S, (byte) i);
                            }
                        }
                        // Emits callvirt when the field is protected internal and a direct call,
                        // with no virtual dispatch, otherwise.
                        iLGenerator.Emit(info2.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                        iLGenerator.Emit(OpCodes.Ret);
                        // This delegate is created with the resolved type as its delegate type,
                        // unlike the static branch, which uses the field's type.
                        delegate2 = method.CreateDelegate(typeFromHandle);
                    }
                    info2.SetValue(null, delegate2);
                    index++;
                    continue;
                }
                catch (Exception)
                {
                    // A failure for one field, such as a type mismatch in CreateDelegate or
                    // SetValue, is ignored and the loop moves to the next field.
                    index++;
                    continue;
                }
            }
        }
    }
}
