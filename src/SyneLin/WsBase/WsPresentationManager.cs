using Prism.Events;
using SyneLin.Common;
using System.Windows.Controls;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Control that presents the data of a modeler; it keeps the container and the data access pipe
    /// it was made with.
    /// </summary>
    public class WsPresentationManager : UserControl
    {
        public WsPresentationManager(IUnityContainer container, IWsPipe dalModel)
        {
            Container = container;
            DalModel = dalModel;
        }

        protected IUnityContainer Container { get; }

        protected IWsPipe DalModel { get; }

        protected IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();
    }
}
