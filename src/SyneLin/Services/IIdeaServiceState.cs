namespace SyneLin.Services
{
    /// <summary>State of the service as a client sees it.</summary>
    public interface IIdeaServiceState
    {
    }
}
