using System;
using Unity;
using Prism.Events;
using SyneLin.Common.Tasks;

namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// Base class for class that provides view model.
    /// </summary>
    public class PresentationManagerBase<D, VM> : WsPresentationManager
    {
        public PresentationManagerBase(IUnityContainer container, SyneLin.Common.IWsPipe dalModel)
            : base(container, dalModel)
        {
            // The trailing true keeps a strong reference, so the subscription lives as long as the
            // aggregator unless it is removed.
            EventAggregator.GetEvent<NavigatorEvent<D>>().Subscribe(OnUIStatusChanged, ThreadOption.UIThread, true);
            // Both handlers are marshalled to the UI thread because they touch DataContext.
            EventAggregator.GetEvent<ProjectChangedEvent<VM>>().Subscribe(OnProjectChanged, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Gets ot sets the ViewModel object.
        /// Derived classes use this property to store view model object of appropriate type.
        /// </summary>
        public VM ViewModel
        {
            set
            {
                // Stored before OnNewViewModel runs, so overrides that read ViewModel already see
                // the new value.
                myViewModel = value;
                // Called on every assignment, including null or the same instance again.
                OnNewViewModel();
            }
            get { return myViewModel; }
        }

        /// <summary>
        /// Virtual method invoked when a new view model is assigned to the ViewModel property.
        /// Derived classes can override the method to update data context of the Visual object.
        /// </summary>
        public virtual void OnNewViewModel()
        {
            // Setting DataContext rebinds the whole view; a null view model clears the bindings.
            this.DataContext = this.ViewModel;
        }

        /// <summary>
        /// Virtual method invoked when the status handler has sent a new status in the NavigatorEvent object.
        /// Derived classes can override the method to process a new member status.
        /// </summary>
        /// <param name="newStatus">status being sent</param>
        public virtual void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
        {
        }

        /// <summary>
        /// Any ProjectChangedEvent of this VM type replaces the view model, whichever manager
        /// raised it.
        /// </summary>
        private void OnProjectChanged(ProjectChangedEventArg<VM> arg)
        {
            this.ViewModel = arg.ViewModel;
        }

        protected VM myViewModel;
    }
}
