/*
 * Creates plates and welds for compound parts. A call to CreatePlate with a single IPlate binds to
 * CreatePlate(IPlate source), because C# prefers the overload that needs no default argument.
 */
namespace SyneLin.Connections.Model
{
    public interface ICompoundPartFactory
    {
        IPlate CreatePlate(ICompoundConnectionPart assembly = null);
        
        IPlate CreatePlate(IPlate source);
        
        IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly = null);
        
        IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly, int id);

        IWeld CreateWeld(IWeldable part1, IWeldable part2);

        IWeld CreateAdaptedWeld(WeldUpdateParam newWeldParam);
    }
}
