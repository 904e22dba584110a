using System;
using System.Windows.Interop;

namespace SyneLin.Common
{
    /// <summary>Raises Idle whenever the dispatcher of the UI thread goes idle, between Start and Stop.</summary>
    public class IdleEventGenerator : IIdleEventGenerator
    {
        private bool started;

        public event EventHandler Idle;

        public void Start()
        {
            if (!started)
            {
                ComponentDispatcher.ThreadIdle += OnThreadIdle;
                started = true;
            }
        }

        public void Stop()
        {
            if (started)
            {
                ComponentDispatcher.ThreadIdle -= OnThreadIdle;
                started = false;
            }
        }

        private void OnThreadIdle(object sender, EventArgs e)
        {
            Idle?.Invoke(this, EventArgs.Empty);
        }
    }
}
