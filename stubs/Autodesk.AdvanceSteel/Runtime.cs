// Stands in for the Advance Steel API's command registration (host program's API, not rebuilt): the
// attribute only carries the command's names and flags for whoever looks the command up.
using System;

namespace Autodesk.AdvanceSteel.Runtime
{
    [Flags]
    public enum CommandFlags { Modal = 0, Redraw = 1, UsePickSet = 2, NoInternalLock = 4 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = groupName;
            GlobalName = globalName;
            LocalizedNameId = localizedNameId;
            Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
    }
}
