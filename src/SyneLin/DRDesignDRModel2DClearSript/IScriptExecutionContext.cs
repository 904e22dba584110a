namespace SyneLin.DRDesignDRModel2DClearSript
{
    public interface IScriptExecutionContext
    {
    }
}
