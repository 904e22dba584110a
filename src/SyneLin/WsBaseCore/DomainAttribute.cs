using System;

namespace SyneLin.WsBaseCore
{
  internal class DomainAttribute
  {
    public static void ProcessBuilder(int queryDisposed, int previousReason, int firstTimer)
    {
      Type type;
      System.Reflection.ConstructorInfo constructor;
      try
      {
        type = Type.GetTypeFromHandle(parentGenerator.ResolveTypeHandle(queryDisposed));
        // When firstTimer equals 16777215, the constructor token is resolved without a declaring
        // type handle.
        constructor = (System.Reflection.ConstructorInfo)(firstTimer == 16777215 ? System.Reflection.MethodBase.GetMethodFromHandle(parentGenerator.ResolveMethodHandle(previousReason)) : System.Reflection.MethodBase.GetMethodFromHandle(parentGenerator.ResolveMethodHandle(previousReason), parentGenerator.ResolveTypeHandle(firstTimer)));
      }
      catch (Exception)
      { 
        throw;
      }

      var fields = type.GetFields(
      System.Reflection.BindingFlags.GetField |
      System.Reflection.BindingFlags.Static |
      System.Reflection.BindingFlags.NonPublic);
      foreach (var field in fields)
      {
        try 
        {
        var _params = constructor.GetParameters();
        // The first parameter is a by-ref to the declaring type, so a one-parameter constructor
        // yields paramsLength 2 and the arguments Ldarg_0 and Ldarg_1.
        var paramsLength = _params.Length + 1;
        
        var typeParams = new Type[paramsLength];
        typeParams[0] = constructor.DeclaringType.MakeByRefType();
        for (int i = 1; i < paramsLength; i++)
          typeParams[i] = _params[i-1].ParameterType;

        // A null return type makes the dynamic method void, because a constructor invoked with
        // Call initializes the referenced instance and returns nothing.
        var dmethod = new System.Reflection.Emit.DynamicMethod(string.Empty,
        null, typeParams, type, true);
        var il = dmethod.GetILGenerator();

        // paramsLength is at least 1 here, so the instance reference is always loaded.
        if (paramsLength > 0) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
        if (paramsLength > 1) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
        if (paramsLength > 2) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
        if (paramsLength > 3) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
        if (paramsLength > 4)
        {
        for (int i = 4; i < paramsLength; ++i)
          il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)i);
        }
        il.Emit(System.Reflection.Emit.OpCodes.Call, constructor);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        // The delegate is created as the resolved type itself; a field of any other type makes
        // SetValue throw, and that field is passed over.
        Delegate creater = dmethod.CreateDelegate(type);

        field.SetValue(null, creater);
        }
        catch(Exception){}
      }
    }
    private static readonly int queryDisposed;

    private static readonly int previousReason;

    private static readonly int firstTimer;

    private static readonly int namesEnabled;

    private static readonly int managerToken;

    private static readonly int urlToken;

    private static readonly int sessionEnabled;

    private static readonly int containerCollection;

    private static readonly int outputCache;

    private static readonly int windowDisposed;

    private static readonly int managerHandle;

    private static readonly int nameInitialized;

    private static readonly int categoryToken;

    private static readonly int previousName;

    private static readonly int currentKeywords;

    private static readonly int sessionToken;

    private static readonly int keywordsList;

    private static readonly int reasonCount;

    private static readonly int path;

    private static readonly int lastLog;

    private static readonly ModuleHandle parentGenerator;

    static DomainAttribute()
    {
      if (typeof(MulticastDelegate) != null)
      {
        parentGenerator = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
  }
}
