using System;

namespace SyneLin.Services
{
    /// <summary>Arguments of a service notification.</summary>
    public class IdeaServiceEventArgs : EventArgs
    {
    }
}
