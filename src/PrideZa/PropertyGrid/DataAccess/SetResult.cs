using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Core;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// Specifies the result of setting up a new value to the <see cref="IPropertyValueRepository"/>.
    /// </summary>
    public class SetResult<TType> : SetResult
    {
        /// <summary>
        /// Passes no side effects and false to the base; what the base does with these is defined
        /// there.
        /// </summary>
        public SetResult(TType target) : base(target, null, false)
        {
        }

        /// <summary>
        /// Side effects are the other properties that storing this value changed.
        /// </summary>
        public SetResult(TType target, IReadOnlyCollection<Property> sideEffects) : base(target, sideEffects, false)
        {
        }
    }
}
