namespace GALVENO.StructModel.Structure
{
    /// <summary>A part of the structural model cut out around a connection or a member.</summary>
    public interface ISubStructure
    {
    }
}
