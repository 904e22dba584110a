namespace SyneLin.PiloModeler
{
    /// <summary>Row of the Pilo combination table (DataGridCombi).</summary>
    public class CombiVM
    {
    }
}
