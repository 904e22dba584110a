namespace SyneLin.Common
{
    /// <summary>How the progress of a calculation is reported: synchronous runs report none.</summary>
    public class ConcurentProgressInfo
    {
        public bool IsSynchronous { get; set; }
    }
}
