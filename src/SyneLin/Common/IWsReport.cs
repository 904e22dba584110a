namespace SyneLin.Common
{
    /// <summary>Service contract of a report service; its methods are called through a pipe by name.</summary>
    public interface IWsReport
    {
    }
}
