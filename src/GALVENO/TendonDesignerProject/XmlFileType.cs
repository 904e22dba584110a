/*
 * Fills every static non-public field of a token-resolved type with a delegate for a
 * token-resolved method. A static method is bound directly to the field's delegate type. An
 * instance method gets an emitted forwarding method whose first argument is the target. FindDialog
 * resolves tokens against the module captured by the static constructor. Resolution errors
 * propagate, while a failure on one field is swallowed and leaves that field unchanged.
 */
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.TendonDesignerProject
{
    class XmlFileType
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
        /// Handle of the executing assembly's first module, used for every token lookup.
        /// </summary>
        static readonly System.ModuleHandle outputHeader;
        static XmlFileType()
        {
            // typeof never yields null, so the handle is always set here.
            if (typeof(System.MulticastDelegate) != default(System.Type))
            {
                XmlFileType.outputHeader = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public XmlFileType()
        {
        }
        /// <summary>
        /// Private property that always returns 1.
        /// </summary>
        int ResolveEditor
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// userDataID is the type token and logList is the method token. queryCollection is a type
        /// token for the generic context, or 16777215 to resolve without one.
        /// </summary>
        public static void FindDialog(int userDataID, int logList, int queryCollection)
        {
            System.Type type;
            System.Reflection.MethodInfo methodInfo;
            try
            {
                System.ModuleHandle moduleHandle = XmlFileType.outputHeader;
                type = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(userDataID));
                object obj;
                if (queryCollection == 16777215)
                {
                    System.ModuleHandle moduleHandle2 = XmlFileType.outputHeader;
                    obj = System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(logList));
                }
                else
                {
                    System.ModuleHandle moduleHandle3 = XmlFileType.outputHeader;
                    obj = System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(logList), XmlFileType.outputHeader.ResolveTypeHandle(queryCollection));
                }
                // A constructor token fails this cast with InvalidCastException, which the catch
                // rethrows.
                methodInfo = (System.Reflection.MethodInfo)obj;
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
                    System.Delegate value;
                    if (methodInfo.IsStatic)
                    {
                        // Static methods need no forwarding; the delegate type comes from the
                        // field, not from the resolved type.
                        value = System.Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
                    }
                    else
                    {
                        System.Reflection.ParameterInfo[] parameters = methodInfo.GetParameters();
                        int num = parameters.Length + 1;
                        System.Type[] array = new System.Type[num];
                        // Value types pass the target by reference so that calls act on the
                        // caller's instance. Reference types take the target as object.
                        if (methodInfo.DeclaringType.IsValueType)
                        {
                            array[0] = methodInfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            array[0] = typeof(object);
                        }
                        for (int j = 1; j < num; j++)
                        {
                            array[j] = parameters[j - 1].ParameterType;
                        }
                        // Example: an instance method of a class taking one int gives num 2 and
                        // parameters [object, int]. The method then emits Ldarg_0 and Ldarg_1
                        // before the call.
                        System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, true);
                        System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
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
                        // Arguments from index 4 upward use Ldarg_S with a byte index.
                        if (num > 4)
                        {
                            for (int k = 4; k < num; k++)
                            {
                                iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)k);
                            }
                        }
                        // Protected internal fields get Callvirt, which dispatches through the
                        // target's runtime type. Other fields get Call, which runs exactly the
                        // resolved method.
                        iLGenerator.Emit((fieldInfo.IsFamilyOrAssembly) ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, methodInfo);
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
                        // Here the delegate type is the resolved type, unlike the static branch,
                        // which uses the field's type.
                        value = dynamicMethod.CreateDelegate(type);
                    }
                    fieldInfo.SetValue(null, value);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
