using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>The units values of each kind are shown in.</summary>
    public interface IUnitsProvider
    {
        IDictionary<TypeUnit, IUnitData> Units { get; }
    }
}
