/*
 * Fills every static non-public field of a token-resolved type with a delegate that runs a
 * token-resolved constructor. ResolveEditor resolves both tokens against the module captured by
 * the static constructor. It then emits a dynamic method that forwards its arguments to that
 * constructor and stores a delegate of the resolved type in each field. Resolution errors
 * propagate. A failure on one field is swallowed and leaves that field as it was.
 */
using System.Reflection.Emit;

namespace GALVENO.TendonDesignerProject
{
    class TemplateDictionary
    {
        static readonly int userDataID;
        static readonly int logList;
        static readonly int queryCollection;
        static readonly int activeUri;
        static readonly int versionEnabled;
        static readonly int messageEnabled;
        static readonly int parentColor;
        static readonly int previousMessage;
        static readonly int optionsCache;
        static readonly int previousNode;
        static readonly int pathHandle;
        static readonly int lockAvailable;
        static readonly int firstVersion;
        static readonly int childWrapper;
        static readonly int nodeCache;
        static readonly int idHandle;
        static readonly int previousKeywords;
        static readonly int categoryHandle;
        static readonly int lastFilter;
        static readonly int rootPath;
        /// <summary>
        /// Handle of the executing assembly's first module; every token passed to ResolveEditor is
        /// resolved against it.
        /// </summary>
        static readonly System.ModuleHandle outputHeader;
        static TemplateDictionary()
        {
            // typeof never yields null, so this test always passes and the handle is always set.
            if (typeof(System.MulticastDelegate) != default(System.Type))
            {
                TemplateDictionary.outputHeader = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public TemplateDictionary()
        {
        }
        /// <summary>
        /// userDataID is a type token and logList is a method token. queryCollection is either a
        /// type token for the generic context or 16777215 for none.
        /// </summary>
        public static void ResolveEditor(int userDataID, int logList, int queryCollection)
        {
            System.Type type;
            System.Reflection.ConstructorInfo constructorInfo;
            try
            {
                System.ModuleHandle moduleHandle = TemplateDictionary.outputHeader;
                type = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(userDataID));
                object obj;
                if (queryCollection == 16777215)
                {
                    System.ModuleHandle moduleHandle2 = TemplateDictionary.outputHeader;
                    obj = System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(logList));
                }
                else
                {
                    System.ModuleHandle moduleHandle3 = TemplateDictionary.outputHeader;
                    obj = System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(logList), TemplateDictionary.outputHeader.ResolveTypeHandle(queryCollection));
                }
                // Throws InvalidCastException if the token names an ordinary method rather than a
                // constructor; the catch rethrows it unchanged.
                constructorInfo = (System.Reflection.ConstructorInfo)obj;
            }
            catch (System.Exception)
            {
                throw;
            }
            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
            for (int i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo fieldInfo = fields[i];
                try
                {
                    System.Reflection.ParameterInfo[] parameters = constructorInfo.GetParameters();
                    // One extra slot holds the by-ref target. For example, a constructor with two
                    // parameters gives num 3 and the types [ref Declaring, p1, p2].
                    int num = parameters.Length + 1;
                    System.Type[] array = new System.Type[num];
                    array[0] = constructorInfo.DeclaringType.MakeByRefType();
                    for (int j = 1; j < num; j++)
                    {
                        array[j] = parameters[j - 1].ParameterType;
                    }
                    // A null return type makes the method void. Passing true skips visibility
                    // checks, so non-public constructors can be called.
                    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, default(System.Type), array, type, true);
                    System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                    if (num > 0)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    }
                    if (num > 1)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    }
                    if (num > 2)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    }
                    if (num > 3)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    }
                    // Past four arguments the short form is used. With five parameters num is 6,
                    // so Ldarg_0 to Ldarg_3 are followed by Ldarg_S 4 and Ldarg_S 5.
                    if (num > 4)
                    {
                        for (int k = 4; k < num; k++)
                        {
                            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)k);
                        }
                    }
                    // Using Call on a constructor with a by-ref target runs it on existing storage
                    // instead of allocating a new object.
                    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, constructorInfo);
                    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // The delegate is built for the resolved type, so its signature must match the
                    // emitted parameter list. Otherwise this throws and the field is skipped.
                    System.Delegate value = dynamicMethod.CreateDelegate(type);
                    fieldInfo.SetValue(null, value);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
