namespace SyneLin.Common.PlugIn
{
    /// <summary>Identifies one item of the model that plug-ins select, filter and report on.</summary>
    public class ModelItemIdentifier
    {
    }
}
