using System;

namespace SyneLin.WsBaseCore
{
  internal class ControlHelper
  {
    private int ProcessBuilder
    {
      get
      {
        return 1;
      }
    }
    public static void GeneratePath(int queryDisposed, int previousReason, int firstTimer)
    {
      Type type;
      System.Reflection.MethodInfo method;
      try
      {
        type = Type.GetTypeFromHandle(parentGenerator.ResolveTypeHandle(queryDisposed));
        // A firstTimer of 16777215 resolves the method token alone; otherwise firstTimer names the
        // declaring type used for the lookup.
        method = (System.Reflection.MethodInfo)(firstTimer == 16777215 ? System.Reflection.MethodBase.GetMethodFromHandle(parentGenerator.ResolveMethodHandle(previousReason)) : System.Reflection.MethodBase.GetMethodFromHandle(parentGenerator.ResolveMethodHandle(previousReason), parentGenerator.ResolveTypeHandle(firstTimer)));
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
        Delegate del;
        if (method.IsStatic)
        {
          del = Delegate.CreateDelegate(field.FieldType, method);
        }
        else
        {
          //call instance method
          var _params = method.GetParameters();
          // One extra slot is reserved for the receiver: a method with two parameters gives
          // paramsLength 3 and loads Ldarg_0 through Ldarg_2.
          var paramsLength = _params.Length + 1;

          Type[] typeParams = new Type[paramsLength];
          // Value-type receivers are passed by reference so that the call acts on the caller's
          // instance, while reference-type receivers are passed as object.
          if (method.DeclaringType.IsValueType)
          {
            typeParams[0] = method.DeclaringType.MakeByRefType();
          }
          else
          {
            typeParams[0] = typeof(object);
          }
          for (int index = 1; index < paramsLength; ++index)
          {
            typeParams[index] = _params[index - 1].ParameterType;
          }

          var dmethod = new System.Reflection.Emit.DynamicMethod(string.Empty, method.ReturnType, typeParams, type, true);
          var il = dmethod.GetILGenerator();

          il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
          if (paramsLength > 1)
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
          if (paramsLength > 2)
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
          if (paramsLength > 3)
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
          if (paramsLength > 4)
          {
            for (int i = 4; i < paramsLength; ++i)
              il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)i);
          }
          // Callvirt is chosen only when the field is protected internal; any other field gets a
          // plain Call.
          il.Emit(field.IsFamilyOrAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, method);
          il.Emit(System.Reflection.Emit.OpCodes.Ret);

          // Unlike the static branch, the delegate type here is the resolved type, not the field's
          // type.
          del = dmethod.CreateDelegate(type);
        }
        field.SetValue(null, del);
        }
        catch(Exception) {}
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

    static ControlHelper()
    {
      if (typeof(MulticastDelegate) != null)
      {
        // The handle of the executing assembly's first module is shared by every token resolution
        // in GeneratePath.
        parentGenerator = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
  }
}
