/*
 * GetInstance looks the requested type up in one shared static dictionary and casts the stored
 * object. The instances are created once and are shared by every caller.
 */
namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Type specific operations provider for NumberControl class.
    /// Contains all predefined supported types.
    /// To support more value types like decimal add new implementation of INumberControl_TypeSpecificOperations.
    /// </summary>
    public static class NumberControl_TypeSpecificOperationsProvider
    {
        /// <summary>
        /// Values are stored as object because the generic interface differs per type. Each entry
        /// must implement INumberControl_TypeSpecificOperations for its key type, or the cast in
        /// GetInstance throws.
        /// </summary>
        public static readonly Dictionary<Type, object> providers = new Dictionary<Type, object>
                                                                        {
                                                                            {
                                                                                typeof(int),
                                                                                new IntegerSpecificOperations()
                                                                            },
                                                                            {
                                                                                typeof(double),
                                                                                new DoubleSpecificOperations()
                                                                            }
                                                                        };

        /// <summary>
        /// An unregistered struct type, e.g. GetInstance&lt;decimal&gt;(), throws
        /// KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public static INumberControl_TypeSpecificOperations<T> GetInstance<T>() where T : struct
        {
            return (INumberControl_TypeSpecificOperations<T>)providers[typeof(T)];
        }
    }
}
