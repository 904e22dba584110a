/*
 * Does for constructors what EditorLayout.ResolveBitmap does for methods. It resolves a type and a
 * constructor by metadata token, then fills each static non-public field of the type with a
 * delegate over a generated stub that calls the constructor and returns the new object. Tokens
 * come from the module captured in the static constructor, and a field that cannot be filled is
 * skipped.
 */
namespace GALVENO.TendonDesignerProject
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;

    internal class PathConverter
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
        private static readonly ModuleHandle pathEnabled;

        static PathConverter()
        {
            if (typeof(MulticastDelegate) != null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // Stores the handle of the first module of the executing assembly, and all tokens
                // in DisposeXmlFile are resolved against it.
                pathEnabled = executingAssembly.GetModules()[0].ModuleHandle;
            }
        }

        public PathConverter()
        {
        }

        /// <summary>
        /// Takes the same arguments as EditorLayout.ResolveBitmap: type token, constructor token,
        /// and either 0xffffff or a type token for the resolution context.
        /// </summary>
        public static void DisposeXmlFile(int uriCollection, int reasonInitialized, int urlLength)
        {
            ConstructorInfo constructorInfo;
            Type typeFromHandle;
            try
            {
                ModuleHandle typeModule = PathConverter.pathEnabled;
                typeFromHandle = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(uriCollection));
                if (urlLength == 0xffffff)
                {
                    ModuleHandle methodModule = PathConverter.pathEnabled;
                    // A token that names something other than a constructor makes this cast throw,
                    // and the catch below rethrows it.
                    constructorInfo = (ConstructorInfo) MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(reasonInitialized));
                }
                else
                {
                    ModuleHandle methodModule = PathConverter.pathEnabled;
                    constructorInfo = (ConstructorInfo) MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(reasonInitialized), PathConverter.pathEnabled.ResolveTypeHandle(urlLength));
                }
            }
            catch (Exception)
            {
                throw;
            }
            FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            int index = 0;
            int num3 = fields.Length;
            // Each field gets its own stub, built anew on every pass of the loop, though all stubs
            // call the same constructor.
            while (index < num3)
            {
                try
                {
                    // Unlike the method case there is no leading target parameter. The stub's
                    // parameters match the constructor's exactly, and it returns the constructor's
                    // declaring type.
                    ParameterInfo[] parameters = constructorInfo.GetParameters();
                    int length = parameters.Length;
                    Type[] parameterTypes = new Type[length];
                    for (int i = 0; i < length; i++)
                    {
                        parameterTypes[i] = parameters[i].ParameterType;
                    }
                    DynamicMethod method = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, parameterTypes, typeFromHandle, true);
                    ILGenerator iLGenerator = method.GetILGenerator();
                    // For a constructor with two parameters this emits Ldarg_0 and Ldarg_1, then
                    // Newobj and Ret. A parameterless constructor gets only Newobj and Ret.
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
                        // Ldarg_S takes a one-byte index and covers arguments from index 4 upward.
                        for (int i = 4; i < length; i++)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_S, (byte) i);
                        }
                    }
                    iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
                    iLGenerator.Emit(OpCodes.Ret);
                    // The delegate type is the resolved type itself. If it does not match the
                    // stub's signature, CreateDelegate throws and this field is skipped.
                    Delegate delegate2 = method.CreateDelegate(typeFromHandle);
                    FieldInfo info2 = fields[index];
                    info2.SetValue(null, delegate2);
                    index++;
                    continue;
                }
                catch (Exception)
                {
                    // A failure for a single field is swallowed, and the loop continues with the
                    // next index.
                    index++;
                    continue;
                }
            }
        }
    }
}
