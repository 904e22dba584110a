using System;
using System.Linq;
using System.Reflection;

namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Base of the connection parameter classes: puts the parameter properties to their starting values.
    /// </summary>
    public abstract class ConnectionParamBase
    {
        /// <summary>Puts the parameters to their starting values; derived classes add their own.</summary>
        protected virtual void Init()
        {
            InitDefaultValues(this);
        }

        /// <summary>Sets every writable public value-type property of <paramref name="param"/> to the default of its type; references (parts, nested parameters) are kept.</summary>
        protected static void InitDefaultValues(object param)
        {
            SetDefaults(param, param.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name));
        }

        /// <summary>Sets the value-type properties that interface <typeparamref name="T"/> declares on <paramref name="param"/> to the default of their type.</summary>
        protected static void InitFromClassParameters<T>(object param)
        {
            SetDefaults(param, typeof(T).GetProperties().Select(p => p.Name));
        }

        /// <summary>Sets the type of the weld of <paramref name="param"/>.</summary>
        protected static void SetWeldType(WeldDataParam param, SyneLin.Connections.Data.WeldTypeCode weldTypeCode)
        {
            param.WeldType = weldTypeCode;
        }

        private static void SetDefaults(object param, System.Collections.Generic.IEnumerable<string> names)
        {
            Type type = param.GetType();
            foreach (string name in names.Distinct())
            {
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                Type propertyType = property.PropertyType;
                if (propertyType.IsValueType)
                    property.SetValue(param, Activator.CreateInstance(propertyType));
            }
        }
    }
}
