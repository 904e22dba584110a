namespace SyneLin.Common
{
    /// <summary>Receives the progress of a long-running calculation.</summary>
    public interface IWsCallback
    {
        void RaiseProgress(double percent, string message);
    }
}
