using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Unity;
using PrideZa.AppErrorHandler.Interfaces;
using System.Windows;
using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn.AdapterUI
{
    /// <summary>
    /// Base interface of a wspipe dependent viewmodel with special adapter
    /// </summary>
    public abstract class PlugInControllerWithAdapterUI<T> : PlugInControllerSingle<T>
        where T : class, IVMController
    {
        #region private data
        private IPluginAdapterUI myAdapter;
        private bool myIsAdapterActived;
        private string myAdapterId;
        #endregion private data

        #region constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="container">A unity container</param>
        /// <remarks>
        /// $id,324
        /// </remarks>
        public PlugInControllerWithAdapterUI(IUnityContainer container)
            : base(container)
        {
            // Register the adapter if exists
            if (container.IsRegistered<IPluginAdapterUI>())
            {
                // The adapter is optional; while it is null, IsAdapterActived cannot be switched
                // on and adapter commands are ignored.
                this.myAdapter = container.Resolve<IPluginAdapterUI>();
            }

            // Register the class IErrorHandler to be able to resolve it from the main application
            this.RegisterServiceToPluginContainer<IErrorHandler>(container);

            // The controller always starts with its own views until the adapter is explicitly
            // activated.
            myIsAdapterActived = false;
        }

        #endregion constructor

        #region public
        /// <summary>
        /// Interface with the adapter
        /// </summary>
        /// <remarks>
        /// $id,325
        /// </remarks>
        public IPluginAdapterUI AdapterUI
        {
            get { return this.myAdapter; }
        }

        /// <summary>
        /// Property to set whether the adapter is actived
        /// </summary>
        /// <remarks>
        /// $id,326
        /// </remarks>
        public bool IsAdapterActived
        {
            get { return this.myIsAdapterActived; }
            set
            {
                // With no adapter the flag stays false, so every later adapter call can assume
                // myAdapter is set.
                if (this.myAdapter == null)
                {
                    return;
                }

                // Setting the same value again does nothing, so Activate and DeActivate are not
                // called twice in a row.
                if (this.myIsAdapterActived == value)
                {
                    return;
                }

                this.myIsAdapterActived = value;
                // The main view is cleared before the switch so the previous control is not shown
                // while the adapter changes state.
                this.myMainView.Content = null;

                if (this.myIsAdapterActived)
                {
                    this.myAdapter.Activate(this.myAdapterId);
                }
                else
                {
                    this.myAdapter.DeActivate(this.myAdapterId);
                }

                // RefreshUI then picks adapter or base views according to the new flag.
                this.RefreshUI(this.myVMController);
            }
        }

        /// <summary>
        /// Id of the adapter to be used for the controller
        /// </summary>
        /// <remarks>
        /// $id,327
        /// </remarks>
        public string AdapterId
        {
            get { return this.myAdapterId; }
            set
            {
                // Changing the id while inactive only stores it; it is used on the next
                // activation.
                this.myAdapterId = value;
                if (this.myIsAdapterActived)
                {
                    this.RefreshUI(this.myVMController);
                }
            }
        }

        /// <summary>
        /// Method executed when the context ribbon item is clicked
        /// </summary>
        /// <param name="commandParamter">The comand paramter set in the context ribbon button</param>
        /// <param name="controlType">The ctontrol type to get the current UI control</param>
        /// <param name="collectionItems">Methodels the cursor is over or that are selected</param>
        /// <param name="callback"></param>
        /// <remarks>
        /// $id,328
        /// </remarks>
        public void RaiseCommandUIAdaper(string commandParamter, ControlType controlType,
            IEnumerable<ModelItemIdentifier> collectionItems, Action<object> callback)
        {
            if (this.myAdapter != null)
            {
                Control currentControl = null;
                // Any other control type leaves the control null, and the command is still sent to
                // the adapter.
                switch (controlType)
                {
                    case ControlType.Main:
                        currentControl = this.myMainView.Content as Control;
                        break;
                    case ControlType.Data:
                        currentControl = this.myDataView.Content as Control;
                        break;
                    case ControlType.Detail:
                        currentControl = this.myDetailView.Content as Control;
                        break;
                }
				this.myAdapter.Command(this.myAdapterId, commandParamter, currentControl, collectionItems, callback);
			}
		}
		#endregion public       
        
		#region protected
		/// <summary>
		/// Method to return the ribbons based on the active view model
		/// </summary>
		/// <param name="vm"></param>
		/// <returns></returns>
		/// <remarks>
		/// $id,329
		/// </remarks>
		protected override IEnumerable<Control> GetRibbons(IVMController vm)
		{
			// Base ribbons come first and adapter ribbon groups are added after them; either
			// source may return null.
			if (this.myIsAdapterActived)
			{
				List<Control> allRibbons = new List<Control>();
				IEnumerable<Control> ribbons = base.GetRibbons(vm);
				if (ribbons != null)
				{
					allRibbons.AddRange(ribbons);
				}

				ribbons = this.myAdapter.GetRibbonGroups(this.myAdapterId);
				if (ribbons != null)
				{
					allRibbons.AddRange(ribbons);
				}

				return allRibbons;
			}

			return base.GetRibbons(vm);
		}

        /// <summary>
        /// A method to refresh the centent of the user interface, calls the methods to get UI from the current viewmodel
        /// </summary>
        /// <remarks>
        /// $id,330
        /// </remarks>
        protected override void RefreshUI(IVMController vm)
        {
            if (this.myIsAdapterActived)
            {
                // Each adapter control is optional; a null one falls back to the view model's own
                // control.
                Control mainControl = this.myAdapter.GetMainControl(this.myAdapterId);
                if (mainControl == null)
                {
                    mainControl = vm.GetMainControl();
                    // The main scene is regenerated only on fallback, because only then is the
                    // view model's control shown.
                    vm.RaiseMainSceneRegenerate();
                }

                this.myMainView.Content = mainControl;

                // Data and detail views may be absent; their visibility events are raised only
                // when the view exists.
                if (this.myDataView != null)
                {
                    Control dataControl = this.myAdapter.GetDataControl(this.myAdapterId);
                    if (dataControl == null)
                    {
                        dataControl = vm.GetDataControl();
                    }

                    this.myDataView.Content = dataControl;
                    // The data view is reported hidden when neither the adapter nor the view model
                    // supplies a control.
                    this.RaiseOnChangeVisibleDataView(dataControl != null);
                }

                if (this.myDetailView != null)
                {
                    Control detailControl = this.myAdapter.GetDetailControl(this.myAdapterId);
                    if (detailControl == null)
                    {
                        detailControl = vm.GetDetailControl();
                        vm.RaiseDetailSceneRegenerate();
                    }

                    this.myDetailView.Content = detailControl;
                    this.RaiseOnChangeVisibleDetailView(detailControl != null);
                }

                // Ribbon visibility is refreshed after the views change, which covers the
                // adapter's extra groups.
                this.RaiseOnVisibleRibbonGroup(vm);
            }
            else
            {
                base.RefreshUI(vm);
            }
        }
        #endregion protected
    }
}
