/*
 * Contract for navigating to a task and for the callback-based close sequence.
 */
using SyneLin.WsBase;

namespace SyneLin.PlugIn.Framework;

public interface IMainController
    {
        void NavigateTask(string task = null);
        void CanClose(System.Action<bool> callback);
        void Close(bool bSave, System.Action callback);
    }
