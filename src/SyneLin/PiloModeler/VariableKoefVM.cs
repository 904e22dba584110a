namespace SyneLin.PiloModeler
{
    /// <summary>Row of the Pilo variable load factor table (DataGridVariableKoef).</summary>
    public class VariableKoefVM
    {
    }
}
