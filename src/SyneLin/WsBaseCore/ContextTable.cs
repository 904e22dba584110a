/*
 * Builds, for each non-public static field of a type named by a metadata token, a delegate that
 * creates an object through a chosen constructor. ProcessBuilder resolves the type and constructor
 * tokens against the module handle set up by the static constructor. It then emits a dynamic
 * method that forwards its arguments to that constructor with Newobj and stores the resulting
 * delegate in each field. A field that cannot take the delegate is skipped silently.
 */
using System;

namespace SyneLin.WsBaseCore
{
  internal class ContextTable
  {
    public static void ProcessBuilder(int queryDisposed, int previousReason, int firstTimer)
    {
      Type type;
      System.Reflection.ConstructorInfo constructor;
      try
      {
        type = Type.GetTypeFromHandle(parentGenerator.ResolveTypeHandle(queryDisposed));
        // When firstTimer equals 16777215, the constructor is resolved from its token alone; any
        // other value is resolved as a type token and passed as the declaring type, which methods
        // of generic types need.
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
        var paramsLength = _params.Length;
        
        var typeParams = new Type[paramsLength];
        for (int i = 0; i < paramsLength; i++)
          typeParams[i] = _params[i].ParameterType;

        // The dynamic method takes the constructor's parameter types and returns its declaring
        // type. It is attached to the resolved type with visibility checks skipped, so non-public
        // constructors can be called.
        var dmethod = new System.Reflection.Emit.DynamicMethod(string.Empty,
        constructor.DeclaringType, typeParams, type, true);
        var il = dmethod.GetILGenerator();

        // Arguments are pushed in order: a two-parameter constructor, for example, gets Ldarg_0
        // and Ldarg_1, and Newobj then consumes both.
        if (paramsLength > 0) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
        if (paramsLength > 1) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
        if (paramsLength > 2) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
        if (paramsLength > 3) il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
        if (paramsLength > 4)
        {
        for (int i = 4; i < paramsLength; ++i)
          il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)i);
        }
        il.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        // The delegate is created as the resolved type itself, so each field must be of that
        // delegate type; otherwise SetValue throws and the empty catch moves on to the next field.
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

    static ContextTable()
    {
      if (typeof(MulticastDelegate) != null)
      {
        // The first module of the executing assembly supplies the handle through which every token
        // lookup in ProcessBuilder goes.
        parentGenerator = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
  }
}
