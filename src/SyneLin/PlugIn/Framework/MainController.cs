using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Unity;
using SyneLin.Common;
using SyneLin.Common.PlugIn;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// A VM for the Framework.
    /// </summary>
    public class MainController : System.ComponentModel.INotifyPropertyChanged, System.IDisposable, IMainController
    {
        /// <summary>
        /// An IoC container of application launcher.
        /// </summary>
        private IUnityContainer myContainer;

        /// <summary>
        /// A plug-in administrator.
        /// </summary>
        private IPlugInAdmin myPlugins;

        /// <summary>
        /// A framework layout.
        /// </summary>
        private IFrameworkLayout myFrameworkLayout;

        /// <summary>
        /// This creates a new instance of <see cref="MainController"/> class associated with an IoC container of application launcher and with a plug-in administrator.
        /// </summary>
        /// <param name="container">An IoC container of application launcher.</param>
        /// <param name="plugins">A plug-in administrator.</param>
        public MainController(IUnityContainer container, IPlugInAdmin plugins, IFrameworkLayout fLayout)
        {
            myContainer = container;
            myPlugins = plugins;
            // Both subscriptions are removed again in Dispose.
            myPlugins.OnChangedActualPlugIn += myPlugins_OnChangedActualPlugIn;
            myPlugins.OnChangedActualTask += myPlugins_OnChangedActualTask;

            RaisePropertyChanged("PlugIns");

            UndoRedoVM = null;

            myFrameworkLayout = fLayout;
            // This stays null until a plug-in raises OnVisibleRibbonGroup.
            ListRibbonGroups = null;
        }

        /// <summary>
        /// An Undo-Redo service.
        /// </summary>
        public UrServiceVM UndoRedoVM { get; private set; }        

        /// <summary>
        /// An enumerator of ribbon groups.
        /// </summary>
        public IEnumerable<Control> ListRibbonGroups { get; protected set; }

        /// <summary>
        /// A main region.
        /// </summary>
        public Control MainRegion { get; protected set; }

        /// <summary>
        /// A data region.
        /// </summary>
        public Control DataRegion { get; protected set; }

        /// <summary>
        /// A detail region.
        /// </summary>
        public Control DetailRegion { get; protected set; }

        /// <summary>
        /// An enumerator of plug-ins.
        /// </summary>
        public IEnumerable<IPlugIn> PlugIns
        {
            get
            {
                return myPlugins.PlugIns;
            }
        }

        /// <summary>
        /// A command activating a new plug-in task specified by the parameter.
        /// </summary>
        /// <param name="task">A specified plug-in task.</param>
        public void NavigateTask(string task = null)
        {
            IPlugIn pgin = null;
            IPlugInTask t = null;

            if (task != null)
            {
                foreach (var p in myPlugins.PlugIns)
                    foreach (var taska in p.Tasks)
                    {
                        // Task IDs are compared with string equality, which is ordinal and
                        // case-sensitive.
                        if (taska.ID == task)
                        {
                            pgin = p; t = taska;
                            break;
                        }
                    }
            }
            else
            {
                // With no task given, the first task of the first plug-in is used. First throws
                // InvalidOperationException when there are no plug-ins or the plug-in has no
                // tasks.
                pgin = myPlugins.PlugIns.First();
                t = pgin.Tasks.First();
            }
        
            // The task is set in the callback passed to Refresh, so the switch happens only when
            // Refresh invokes that callback.
            if (pgin != null)
                pgin.Refresh(() => { pgin.ActualTask = t; });
        }

        /// <summary>
        /// A verifier of whether a close action has been performed.
        /// </summary>
        /// <param name="callback">An action invoked after this procedure is completed.</param>
        public void CanClose(Action<bool> callback)
        {
            myPlugins.CanClose(callback);
        }

        /// <summary>
        /// A closer.
        /// </summary>
        /// <param name="bSave">A specifier of whether a close action has been performed with saving of data.</param>
        /// <param name="callback">An action invoked after this procedure is completed.</param>
        public void Close(bool bSave, Action callback)
        {
            myPlugins.Close(bSave, callback);
        }

        /// <summary>
        /// A method invoked to notify that an actual task has been changed.
        /// </summary>
        private void myPlugins_OnChangedActualTask(IPlugIn sender, IPlugInTask _old, IPlugInTask _new)
        {
            // A null new task leaves the current layout as it is.
            if (_new != null)
            {
                myFrameworkLayout.SwitchLayout(_new.Layout, _new.ID, _new.CustomLayout);
            }
        }

        /// <summary>
        /// A method invoked to notify that an actual plug-in has been changed.
        /// </summary>
        /// <param name="_old">A previous actual plug-in.</param>
        /// <param name="_new">An actual plug-in.</param>
        private void myPlugins_OnChangedActualPlugIn(IPlugIn _old, IPlugIn _new)
        {
            // Handlers are detached from the plug-in that is actual when the event fires. Removing
            // a handler that was never added does nothing, so the += below leaves one subscription
            // per handler.
            if (myPlugins.ActualPlugIn != null)
            {
                myPlugins.ActualPlugIn.OnChangeVisibleDataView -= _new_OnChangeVisibleDataView;
                myPlugins.ActualPlugIn.OnChangeVisibleDetailView -= _new_OnChangeVisibleDetailView;
                myPlugins.ActualPlugIn.OnVisibleRibbonGroup -= _new_OnVisibleRibbonGroup;
            }

            if (_new == null)
            {
                // With no plug-in, every region, the undo service and the ribbon groups are
                // cleared.
                MainRegion = null; DataRegion = null; DetailRegion = null;
                UndoRedoVM = null;
                ListRibbonGroups = null;
            }
            else
            {
                MainRegion = _new.MainView; DataRegion = _new.DataView; DetailRegion = _new.DetailView;

                _new.OnChangeVisibleDataView += _new_OnChangeVisibleDataView;
                _new.OnChangeVisibleDetailView += _new_OnChangeVisibleDetailView;
                _new.OnVisibleRibbonGroup += _new_OnVisibleRibbonGroup;

                // A new wrapper is built over the plug-in's own undo history on every switch.
                UndoRedoVM = new UrServiceVM(_new.UndoRedo);
            }

            // All five names are raised even when a value is unchanged, so bindings reread each
            // one.
            RaisePropertyChanged("MainRegion");
            RaisePropertyChanged("DataRegion");
            RaisePropertyChanged("DetailRegion");
            RaisePropertyChanged("UndoRedoVM");
            RaisePropertyChanged("ListRibbonGroups");
        }

        private void _new_OnVisibleRibbonGroup(IPlugIn sender, IEnumerable<Control> groups)
        {
            // Groups from a plug-in other than the actual one are ignored. When no plug-in is
            // actual, groups from any sender are accepted.
            if(myPlugins.ActualPlugIn != null && sender.ID != myPlugins.ActualPlugIn.ID)
            {
                return;
            }

            ListRibbonGroups = groups;

            RaisePropertyChanged("ListRibbonGroups");
        }

        /// <summary>
        /// A handler to an event that can notify that a detail view has changed.
        /// </summary>
        private void _new_OnChangeVisibleDetailView(IPlugIn sender, bool visible)
        {
            // The flags are inverted: visible true means hidden false.
            myFrameworkLayout.DetailHidden = !visible;
        }

        /// <summary>
        /// A handler to an event that can notify that a data view has changed.
        /// </summary>
        private void _new_OnChangeVisibleDataView(IPlugIn sender, bool visible)
        {
            myFrameworkLayout.DataHidden = !visible;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            // Copying to a local keeps a handler removed between the check and the call from
            // causing a null reference.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Releases all resources used by the current instance of the class.
        /// </summary>
        public void Dispose()
        {            
            // myPlugins is set to null after unsubscribing, so a second Dispose does nothing.
            if (myPlugins != null)
            {
                myPlugins.OnChangedActualPlugIn -= myPlugins_OnChangedActualPlugIn;
                myPlugins.OnChangedActualTask -= myPlugins_OnChangedActualTask;
                myPlugins = null;
            }
        }
    }
}
