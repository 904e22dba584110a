using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Windows;
using Unity;

namespace FrameModeler
{
	/// <summary>
	/// <see cref="IDalMainModel"/> implementation. <br />
	/// Interface for DALs 
	/// TModel is the type for which DAL is provided.
	/// TStatus is the type of status which is passed to the DAL when retrieving the TModel.
	/// </summary>
	public class DalMainModel : WsDalModel<
		   FrameData,
		   FramePictureStatusData,
		   IFrameDataProvider,
		   IFrameDataProviderDAL>, IDalMainModel
	{
		/// <summary>
		/// The container goes straight to the base model, which builds the provider DAL through
		/// CreateProviderDAL.
		/// </summary>
		public DalMainModel(IUnityContainer container)
			: base(container)
		{

		}

		/// <summary>
		/// Constructs a concrete Data Access Layer as specified by concrete class
		/// </summary>
		/// <param name="service">Service abstraction to provide service</param>
		protected override IFrameDataProviderDAL CreateProviderDAL(IWsPipe service) => new FrameDataProviderDAL(service);




		/// <summary>
		/// Reserves element ids. The request is forwarded as it is, and the ids arrive in the
		/// callback rather than as a return value.
		/// </summary>
		public void GetReservedId(ReservedIdData status, Action<List<int>> callback)
		{
			ProviderDAL.GetReservedId(status, callback);
		}


		/// <summary>
		/// Gets the results.
		/// </summary>
		/// <param name="callback">The callback action with results.</param>
		public void GetResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
		{
			ProviderDAL.ResultsTable(status, callback);
		}

		/// <summary>
		/// Gets the reinforcement table.
		/// </summary>
		/// <param name="callback">The callback action with results.</param>
		public void GetReinforcementTable(FrameData data, FramePictureStatusData status, Action<ResultsTableClass> callback)
		{
			// Only the status goes to the provider's ReinforcementTable call, and the table comes
			// back through the callback.
			ProviderDAL.ReinforcementTable(status, callback);
		}

		/// <summary>
		/// Gets the analysis model info.
		/// </summary>
		/// <param name="callback">The callback action with results.</param>
		public void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback)
		{
			ProviderDAL.AnalysisModelInfo(data, callback);
		}


		/// <summary>
		/// Gets the structural model info.
		/// </summary>
		/// <param name="callback">The callback action with results.</param>
		public void StructuralModelInfo(Action<StructuralModelInfoData> callback)
		{
			// This request carries no status object, unlike the other calls, so the callback is
			// the only thing passed on.
			ProviderDAL.StructuralModelInfo(callback);
		}


		#region IDALMainModel

		/// <summary>
		/// Implemented explicitly, so the provider is reached as DataProvider only through an
		/// IDalMainModel reference, and it hands back the inherited base member.
		/// </summary>
		IFrameDataProvider IDalMainModel.DataProvider => DataProvider;




		#endregion



	}
}
