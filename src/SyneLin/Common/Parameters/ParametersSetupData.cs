namespace SyneLin.Common.Parameters
{
    /// <summary>Setup data of the parameters, wrapped for undo/redo by ParametersSetupDataWr.</summary>
    public class ParametersSetupData
    {
    }
}
