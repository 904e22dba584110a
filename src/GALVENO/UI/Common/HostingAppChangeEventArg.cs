/*
 * Defines the payload and Prism pub-sub event that announce a hosting-application action, either
 * Refresh or Saving, with an untyped Argument.
 */
using Prism.Commands;
using Prism.Events;

namespace GALVENO.UI.Common;

public class HostingAppEventArg
{
    #region Enums

    /// <summary>
    /// Refresh is the zero value, so a new HostingAppEventArg reports Refresh until Action is set.
    /// </summary>
    public enum HostingAppAction
    {
        Refresh,
        Saving
    }

	#endregion

	#region Properties

	public HostingAppAction Action { get; set; }
    public object Argument { get; set; }

    #endregion
}

public class HostingAppEvent : PubSubEvent<HostingAppEventArg>
{
}
