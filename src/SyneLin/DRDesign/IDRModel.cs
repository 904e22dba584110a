using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRModel
    {
        IList<IDRCalcCase> Cases { get; }
    }
}
