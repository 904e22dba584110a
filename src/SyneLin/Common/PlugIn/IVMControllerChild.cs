/*
 * Contract for a child view model that IVMControllerMulti.GetChild returns. A child has initialize
 * and clean steps, Enter and Leave, data-change notices, region and ribbon controls, and 2D scenes
 * delivered through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CI.SceneDrw2D;
using SyneLin.PlugIn.Framework;
using Prism.Commands;

namespace SyneLin.Common.PlugIn;

public interface IVMControllerChild : IDisposable
{
    void InitializeVM(bool bStart);
    void CleanVM();

    void Enter();
    void Leave();

    void OnDataChanged(DataChangedEventArg arg);
    
    Control GetMainControl();
    Control GetDataControl();
    Control GetDetailControl();
    void OnIdle();

    /// <summary>
    /// Appends to the caller's list instead of returning one; typeRibbon says which ribbon family
    /// the controls are for.
    /// </summary>
    void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon);

    DelegateCommand<string> ActionCommand { get; }

    void SceneProvider(Action<Scene2D> callback);

    void DetailSceneProvider(Action<Scene2D> callback);

    void OnSceneRegenerate();
}
