using System;

namespace FrameModeler
{
  class PathService
  {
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
    /// All tokens passed to ConnectServer are resolved against the first module of this assembly.
    /// </summary>
    static PathService() {
      if ((typeof(global::System.MulticastDelegate) != null)) {
        versionInitialized = global::System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }

    public PathService() {
    }

    /// <summary>
    /// Same as the constructor variant, but containerCount names a method. The generated delegate
    /// calls it directly with a by-reference receiver as its first argument.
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
        // 0x00FFFFFF selects resolution without a generic context. Any other value is resolved as
        // the type token that provides one.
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
      for (int fieldIndex = 0; (fieldIndex < fieldList.Length); fieldIndex = (fieldIndex + 1)) {
        System.Reflection.FieldInfo field = fieldList[fieldIndex];
        try {
          parameterInfo = methodCollection.GetParameters();
          // One slot is added for the receiver. A method with 2 parameters gives 3 delegate
          // parameters: ref DeclaringType, p1, p2.
          parameterInfoCount = (parameterInfo.Length + 1);
          constructorParameterTypeArray = new System.Type[parameterInfoCount];
          // The receiver is passed by reference, so a value-type instance is used in place and not
          // copied.
          constructorParameterTypeArray[0] = methodCollection.DeclaringType.MakeByRefType();
          for (parameterIndex = 1; (parameterIndex < parameterInfoCount); parameterIndex = (parameterIndex + 1)) {
            constructorParameterTypeArray[parameterIndex] = parameterInfo[(parameterIndex - 1)].ParameterType;
          }
          // The return type is null, so the dynamic method is void. Visibility checks are skipped
          // because the method is owned by the delegate type.
          methodShell = new System.Reflection.Emit.DynamicMethod(string.Empty, null, constructorParameterTypeArray, sectionService, true);
          methodGenerator = methodShell.GetILGenerator();
          // Indexes 0 to 3 use the short opcodes and later ones use Ldarg_S. Argument 0 is always
          // the receiver.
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
      // Call is not virtual, so the exact resolved method runs even when it is overridden.
      methodGenerator.Emit(System.Reflection.Emit.OpCodes.Call, methodCollection);
      methodGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
          delMethodDispathcher = methodShell.CreateDelegate(sectionService);
          field.SetValue(null, delMethodDispathcher);
        }
        catch (System.Exception) {
        }
      }
    }
  }
}
