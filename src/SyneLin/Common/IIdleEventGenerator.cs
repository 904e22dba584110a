namespace SyneLin.Common
{
    /// <summary>Idle event source that is started and stopped by its owner.</summary>
    public interface IIdleEventGenerator : IIdleEvent
    {
        void Start();

        void Stop();
    }
}
