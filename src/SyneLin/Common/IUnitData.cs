using System.Windows.Data;

namespace SyneLin.Common
{
    /// <summary>A unit values are shown in: the converter from stored values and the unit's symbol.</summary>
    public interface IUnitData
    {
        IValueConverter Converter { get; }

        string ShortCut { get; }
    }
}
