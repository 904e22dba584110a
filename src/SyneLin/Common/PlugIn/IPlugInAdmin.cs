/*
 * Contract for a container that holds plug-ins and tracks the actual one. It raises events when
 * the actual plug-in changes and when a plug-in's StatusPlugInAdmin moves between states. It also
 * relays task and data changes, and closes through callbacks.
 */
using System;
using System.Collections.Generic;

namespace SyneLin.Common.PlugIn;

public delegate void ChangedActualPlugInDelegate(IPlugIn _old, IPlugIn _new);
public delegate void ChangeStatusPlugInDelegate(IPlugIn plugin, StatusPlugInAdmin _old, StatusPlugInAdmin _new);

public enum StatusPlugInAdmin
{
    /// <summary>
    /// Nothing is the zero value, so it is the default for an unset StatusPlugInAdmin.
    /// </summary>
    Nothing,
    Add,
    Enable,
    Disable,
    Remove
}

public interface IPlugInAdmin : IDisposable
{
    IEnumerable<IPlugIn> PlugIns { get; }

    IPlugIn ActualPlugIn { get; }

    event ChangedActualPlugInDelegate OnChangedActualPlugIn;

    void AddPlugIn(IPlugIn _new);

    void RemovePlugIn(IPlugIn removed);

    void CanClose(System.Action<bool> callback);

    void Close(bool bSave, System.Action callback);

    event ChangeStatusPlugInDelegate OnChangeStatusPlugIn;

    void SetPlugInEnable(IPlugIn plugin, bool enable);

    /// <summary>
    /// Re-exposes task and data change events with the same delegates IPlugIn uses, so handlers
    /// still receive the sending plug-in.
    /// </summary>
    event ChangedActualTaskDelegate OnChangedActualTask;

    event ChangedDataDelegate OnChangedData;
}
