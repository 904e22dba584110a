/*
 * Declares the plug-in delegate types and the core plug-in contract. A plug-in has an identity and
 * display text, a set of tasks with one actual task, and main, data, detail and special views. It
 * also provides an undo/redo service and close and save steps that report through callbacks. Hosts
 * learn of changes through events that carry the sending plug-in: old and new tasks, ribbon
 * groups, view visibility and TypeChanged flags.
 */
using SyneLin.Common.UndoRedo;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using SyneLin.Common.PlugIn.AdapterUI;
using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn;

public delegate void ChangedActualTaskDelegate(IPlugIn sender, IPlugInTask _old, IPlugInTask _new);
/// <summary>
/// Passes the sender with a sequence of ribbon controls.
/// </summary>
public delegate void VisibleRibbonGroupsDelegate(IPlugIn sender, IEnumerable<Control> groups);
public delegate void ChangeViewVisibleDelegate(IPlugIn sender, bool visible);
/// <summary>
/// TypeChanged is a flags enum, so one notification can report several kinds of change at once.
/// </summary>
public delegate void ChangedDataDelegate(IPlugIn sender, TypeChanged typeChange);

/// <summary>
/// Extends IReportProvider and IDisposable, so every plug-in is also a report provider and must
/// implement Dispose.
/// </summary>
public interface IPlugIn : IReportProvider, IDisposable
{
    Guid ID { get; }

    string Name { get; }

    string ToolTip { get; }

    void Refresh(System.Action callback);

    IUrService UndoRedo { get; }

    IEnumerable<IPlugInTask> Tasks { get; }

    IPlugInTask ActualTask { get; set; }

    event ChangedActualTaskDelegate OnChangedActualTask;

    /// <summary>
    /// Uses the same delegate as OnChangedActualTask, so handlers receive the sender with old and
    /// new IPlugInTask values.
    /// </summary>
    event ChangedActualTaskDelegate OnChangedRibbon;

    ICommand SetActualTaskCommand { get; }

    /// <summary>
    /// CanClose and Close report through callbacks, so their outcome may arrive after the call
    /// itself returns.
    /// </summary>
    void CanClose(System.Action<bool> callback);

    void Close(bool bSave, System.Action callback);

    void SaveTempData(bool bSaveChange, System.Action callback);

    Control MainView { get; }

    Control DataView { get; }

    Control SpecialControl { get; }

    event ChangeViewVisibleDelegate OnChangeVisibleDataView;

    Control DetailView { get; }

    event ChangeViewVisibleDelegate OnChangeVisibleDetailView;

    event VisibleRibbonGroupsDelegate OnVisibleRibbonGroup;

    event ChangeViewVisibleDelegate OnSetVerticalLayout;

    /// <summary>
    /// Takes candidate model items and returns a sequence of ModelItemIdentifier through callback
    /// rather than as a return value.
    /// </summary>
    void FilterItemsApplicable(IEnumerable<ModelItemIdentifier> items, System.Action<IEnumerable<ModelItemIdentifier>> callback);

    event ChangedDataDelegate OnChangedData;
}
