using System;

namespace SyneLin.Common
{
    /// <summary>Raises Idle when the UI thread has nothing to do.</summary>
    public interface IIdleEvent
    {
        event EventHandler Idle;
    }
}
