using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace SyneLin.Connections.Wrapper
{
    /// <summary>
    /// Base of the script-side wrappers of stored connection operation data: reads and writes the data's
    /// properties by name and evaluates model references through the script engine.
    /// </summary>
    /// <typeparam name="TData">Type of the wrapped operation data.</typeparam>
    public abstract class ConnectionParamWrapper<TData> where TData : class
    {
        protected ConnectionParamWrapper(IConnectionScriptEngine engine, TData data)
        {
            Engine = engine;
            Data = data;
        }

        /// <summary>The script engine that evaluates model references.</summary>
        public IConnectionScriptEngine Engine { get; }

        /// <summary>The wrapped operation data.</summary>
        public TData Data { get; }

        /// <summary>Name of the property read by <paramref name="property"/>.</summary>
        protected string GetName<TValue>(Expression<Func<TValue>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }

        /// <summary>Value of the data property <paramref name="propertyName"/>.</summary>
        protected TValue GetOperationPropertyValue<TValue>(string propertyName)
        {
            return (TValue)GetDataProperty(propertyName).GetValue(Data);
        }

        /// <summary>Sets the data property <paramref name="propertyName"/> to <paramref name="value"/>.</summary>
        protected void SetOperationPropertyValue<TValue>(string propertyName, TValue value)
        {
            GetDataProperty(propertyName).SetValue(Data, value);
        }

        /// <summary>
        /// The model object referred to by <paramref name="reference"/>: the name of a data property that holds the
        /// script (path) of a model item, or that script itself (null when none or of another type).
        /// </summary>
        protected TValue EvaluateValue<TValue>(string reference) where TValue : class
        {
            string script = GetScript(reference);
            return string.IsNullOrEmpty(script) ? null : Engine.GetValueFromModel(script) as TValue;
        }

        /// <summary>The model objects referred to by <paramref name="reference"/> (see <see cref="EvaluateValue{TValue}(string)"/>).</summary>
        protected IEnumerable<TValue> EvaluateList<TValue>(string reference)
        {
            string script = GetScript(reference);
            return string.IsNullOrEmpty(script) ? null : Engine.GetArrayFromModel<TValue>(script);
        }

        private string GetScript(string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return reference;
            }

            PropertyInfo property = Data.GetType().GetProperty(reference, BindingFlags.Public | BindingFlags.Instance);
            return property != null && property.PropertyType == typeof(string) ? (string)property.GetValue(Data) : reference;
        }

        private PropertyInfo GetDataProperty(string propertyName)
        {
            PropertyInfo property = Data.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new ArgumentException(string.Format("{0} has no property {1}", Data.GetType().Name, propertyName), nameof(propertyName));
            }

            return property;
        }
    }
}
