namespace SyneLin.PiloModeler
{
    /// <summary>Row of the Pilo load case table (DataGridLoadCase).</summary>
    public class LoadCaseVM
    {
    }
}
