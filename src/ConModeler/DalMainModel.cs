using SyneLin.Common;
using Unity;
using ConModeler.Data;
using Prism.Ioc;
using SyneLin.WsCommon;
using SyneLin.IdeaProject;

namespace ConModeler
{
	public class DalMainModel : DalModel<ConDataContract, IWsService, IDataProvider<ConDataContract>>
	{
		public DalMainModel(IUnityContainer container) : base(container)
		{
		}

		/// <summary>
		/// Supplies the connection-project data provider that works over the given service channel.
		/// </summary>
		protected override IDataProvider<ConDataContract> CreateProviderDAL(IWsPipe service)
		{
			return new ConDataProviderDAL(service);
		}
	}
}
