/*
 * Defines enums for control roles and adapter identifiers, and an interface through which a host
 * activates an adapter by string id. Through the same interface the host fetches the adapter's
 * controls and ribbon groups and sends it commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SyneLin.Common.PlugIn.AdapterUI;

public enum ControlType
{
    None,
    Main,
    Data,
    Detail
}

public enum PluginAdapterID
{
    DesignSummary,
    DMConnection,
    UserDefinedForces,
    BridgeLoadRating
}

public interface IPluginAdapterUI
{
    void Activate(string id);

    void DeActivate(string id);

    Control GetMainControl(string id);

    Control GetDataControl(string id);

    Control GetDetailControl(string id);

    IEnumerable<Control> GetRibbonGroups(string id);

    /// <summary>
    /// Passes the command text, a control and the current model items together, and returns any
    /// result through callback rather than a return value.
    /// </summary>
    void Command(string id, string commandParameter, Control control, IEnumerable<ModelItemIdentifier> collectionItems, Action<object> callback);
}
