using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Data access of a modeler over the pipe registered in the container: the provider DAL
    /// (<typeparamref name="TProviderDAL"/>) is built by the subclass through CreateProviderDAL, the
    /// provider service (<typeparamref name="TProvider"/>) is the pipe's service. TModel is the type
    /// the DAL is provided for, TStatus the status passed when retrieving it.
    /// </summary>
    public abstract class WsDalModel<TModel, TStatus, TProvider, TProviderDAL>
        where TProvider : class
    {
        private readonly IWsPipe myPipe;

        protected WsDalModel(IUnityContainer container)
        {
            myPipe = container.IsRegistered<IWsPipe>() ? container.Resolve<IWsPipe>() : null;
            ProviderDAL = CreateProviderDAL(myPipe);
        }

        protected TProviderDAL ProviderDAL { get; }

        /// <summary>The provider service behind the pipe; null when there is none.</summary>
        public TProvider DataProvider => myPipe?.GetService() as TProvider;

        /// <summary>Constructs the concrete data access layer over <paramref name="service"/>.</summary>
        protected abstract TProviderDAL CreateProviderDAL(IWsPipe service);
    }
}
