/*
 * Contract for a view-model controller that owns a Unity container and runs a data life cycle of
 * open, update, refresh and close, each reporting through a callback. It supplies the controls for
 * the main, data and detail regions and for the ribbon. Task switching goes through CanEnterTask
 * and CanEnableTask, and changes are announced through OnChangedData.
 */
using SyneLin.Common.UndoRedo;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Unity;

namespace SyneLin.Common.PlugIn;

public interface IVMController : IVMControllerDrawing, IDisposable
{
   IUnityContainer Container { get; }

   /// <param name="callback">Bool - open succes</param>
   void OpenData(Action<bool> callback);

   void CloseData(Action callback);

   void UpdateData(Action callback);
   void RefreshData(Action<bool> callback);
   void CanClose(Action<bool> callback);

   System.Windows.Controls.Control GetMainControl();
   System.Windows.Controls.Control GetDataControl();
   System.Windows.Controls.Control GetDetailControl();
   IEnumerable<System.Windows.Controls.Control> GetRibbonControls();

   void OnIdle();

   void CanEnterTask(string _oldTask, string _newTask, Action<bool> callback);

   string TaskID { get; set; }

   bool CanEnableTask(string task);

   event Action<object, DataChangedEventArg> OnChangedData;

   IUrService UndoRedo { get; }

   void RefreshUI();

}
