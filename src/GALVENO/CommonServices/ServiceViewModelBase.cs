/*
 * Abstract base for service view models. It keeps the Unity container and a region manager
 * resolved from that container, and it can hold an optional container storage. Subclasses must
 * supply view activation, refresh and deactivation.
 */
using System.Windows;
using CI.DataModel;
using Unity;
using Prism.Regions;

namespace GALVENO.CommonServices
{
    public abstract class ServiceViewModelBase : IServiceViewModel
    {
        /// <summary>
        /// Leaves ContainerStorage null; a subclass may assign it later through the protected
        /// setter.
        /// </summary>
        public ServiceViewModelBase(IUnityContainer container)
            : this(container, null)
        {
        }

        public ServiceViewModelBase(IUnityContainer container, IContainerStorage containerStorage)
        {
            Container = container;
            RegionManager = container.Resolve<IRegionManager>();
            ContainerStorage = containerStorage;
        }

        protected IUnityContainer Container { get; private set; }
        protected IContainerStorage ContainerStorage { get; set; }
        protected IRegionManager RegionManager { get; private set; }

        public abstract void ActivateViews();
        public abstract void Refresh();
        public abstract void DeactivateViews();
    }
}
