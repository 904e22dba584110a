using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel
{
    /// <summary>Symmetry of the rows or columns of a fastener grid; the yes/no spelling names the same two states.</summary>
    public enum Symmetry
    {
        None,
        Symm,
        Double,
        No = None,
        Yes = Symm,
    }
}
