using FrameModeler;

using System;
using System.Windows;
using System.Windows.Controls;

namespace FrameModeler {
    internal class IconCollection {
        private static readonly int nextPath;

        private static readonly int containerCount;

        private static readonly int valuesCount;

        private static readonly int generatorCount;

        private static readonly int childQuery;

        private static readonly int nameCache;

        private static readonly int rootAddress;

        private static readonly int parentLock;

        private static readonly int idMap;

        private static readonly int firstLog;

        private static readonly int activeData;

        private static readonly int logInstance;

        private static readonly int fontCache;

        private static readonly int userDataCount;

        private static readonly int parentWindow;

        private static readonly int filterMap;

        private static readonly int containerLength;

        private static readonly int managerLength;

        private static readonly int sessionMap;

        private static readonly int filterCollection;

        private static readonly global::System.ModuleHandle versionInitialized;

        /// <summary>
        /// The handle is taken from the first module of this assembly; all tokens passed to
        /// ConnectServer are resolved against it.
        /// </summary>
        static IconCollection() {
            if ((typeof(global::System.MulticastDelegate) != null)) {
                versionInitialized = global::System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public IconCollection() {
        }

        /// <summary>
        /// Resolves nextPath as a delegate type and containerCount as a constructor, then sets
        /// every static non-public field of that delegate type to a delegate that calls the
        /// constructor. An invalid token or a method that is not a constructor throws before any
        /// field is set.
        /// </summary>
        public static void ConnectServer(int nextPath, int containerCount, int valuesCount) {
            System.Type sectionService;
            System.Reflection.ConstructorInfo methodCollection;
            object methodInfo;
            System.Delegate delMethodDispathcher;
            System.Reflection.ParameterInfo[] parameterInfo;
            int parameterInfoCount;
            System.Type[] constructorParameterTypeArray;
            int parameterIndex;
            System.Reflection.Emit.DynamicMethod methodShell;
            System.Reflection.Emit.ILGenerator methodGenerator;
            int i;
            try {
                global::System.ModuleHandle module = versionInitialized;
                sectionService = System.Type.GetTypeFromHandle(module.ResolveTypeHandle(nextPath));
                // The sentinel 0x00FFFFFF means no declaring type is given. Any other value is
                // resolved as the type that supplies the generic context for the method token.
                if ((valuesCount == 0x00FFFFFF)) {
                    global::System.ModuleHandle handle = versionInitialized;
                    methodInfo = System.Reflection.MethodBase.GetMethodFromHandle(handle.ResolveMethodHandle(containerCount));
                }
                else {
                    global::System.ModuleHandle valuesObject = versionInitialized;
                    methodInfo = System.Reflection.MethodBase.GetMethodFromHandle(valuesObject.ResolveMethodHandle(containerCount), versionInitialized.ResolveTypeHandle(valuesCount));
                }
                methodCollection = ((System.Reflection.ConstructorInfo)(methodInfo));
            }
            catch (System.Exception) {
                throw;
            }
            System.Reflection.FieldInfo[] fieldList = sectionService.GetFields((System.Reflection.BindingFlags.Static | (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField)));
            // Each field gets its own dynamic method. If building or assigning one fails, that
            // field is skipped and the rest are still filled.
            for (int fieldIndex = 0; (fieldIndex < fieldList.Length); fieldIndex = (fieldIndex + 1)) {
                System.Reflection.FieldInfo field = fieldList[fieldIndex];
                try {
                    parameterInfo = methodCollection.GetParameters();
                    parameterInfoCount = parameterInfo.Length;
                    constructorParameterTypeArray = new System.Type[parameterInfoCount];
                    for (parameterIndex = 0; (parameterIndex < parameterInfoCount); parameterIndex = (parameterIndex + 1)) {
                        constructorParameterTypeArray[parameterIndex] = parameterInfo[parameterIndex].ParameterType;
                    }
                    // The dynamic method takes the constructor's parameters and returns its
                    // declaring type. It is owned by the delegate type with visibility checks
                    // skipped, so non-public constructors can be called.
                    methodShell = new System.Reflection.Emit.DynamicMethod(string.Empty, methodCollection.DeclaringType, constructorParameterTypeArray, sectionService, true);
                    methodGenerator = methodShell.GetILGenerator();
                    // Arguments are pushed in order: the short opcodes cover indexes 0 to 3 and
                    // Ldarg_S covers the rest. A 6-parameter constructor pushes 0, 1, 2, 3, then 4
                    // and 5.
                    if ((0 < parameterInfoCount)) {
                        methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    }
                    if ((1 < parameterInfoCount)) {
                        methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    }
                    if ((2 < parameterInfoCount)) {
                        methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    }
                    if ((3 < parameterInfoCount)) {
                        methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    }
                    if ((4 < parameterInfoCount)) {
                        for (i = 4; (i < parameterInfoCount); i = (i + 1)) {
                            methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, ((byte)(i)));
                        }
                    }
                    // Newobj consumes every pushed argument and leaves the new instance as the
                    // return value.
                    methodGenerator.Emit(System.Reflection.Emit.OpCodes.Newobj, methodCollection);
                    methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // The delegate type's signature must match the constructor's parameter list
                    // and declaring type, or CreateDelegate throws and this field is skipped.
                    delMethodDispathcher = methodShell.CreateDelegate(sectionService);
                    field.SetValue(null, delMethodDispathcher);
                }
                catch (System.Exception) {
                }
            }
        }
    }
}
