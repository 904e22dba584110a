/*
 * Builds chart models from connection check data and renders them to image streams with the
 * injected renderer. Both model creation and rendering run inside the dispatcher's InvokeAsync, so
 * they execute on that dispatcher's thread. Each overload returns the dispatcher operation's Task,
 * which completes with the rendered stream. Width, height and DPI come straight from
 * Image2DSettings.
 */
using PrideZa.Connections.Report.Tools;

namespace PrideZa.Connections.Report.Factories
{
	public class CartesianChartFactory : ICartesianChartFactory
	{
		private readonly PrideZa.Connections.PresentationLogic.Services.ICartesianChartRenderer cartesianChartRenderer;
		/// <summary>
		/// All chart work for both overloads is queued on this dispatcher rather than run on the
		/// calling thread.
		/// </summary>
		private readonly System.Windows.Threading.Dispatcher dispatcher;
		
		public CartesianChartFactory(
			PrideZa.Connections.PresentationLogic.Services.ICartesianChartRenderer cartesianChartRenderer,
			System.Windows.Threading.Dispatcher dispatcher)
		{
			this.cartesianChartRenderer = cartesianChartRenderer;
			this.dispatcher = dispatcher;
		}

		/// <summary>
		/// The title is passed through to the diagram builders unchanged and may be null.
		/// </summary>
		public System.Threading.Tasks.Task<System.IO.Stream> CreateAndRenderAsync(
			ConModeler.ConnectionPlugIn.StiffnessChekData data,
			string? title,
			DTOs.Image2DSettings image2DSettings) =>
			dispatcher.InvokeAsync(() =>
			{
				// The diagram kind follows the load component: Nx gives a normal-force diagram, My
				// uses CreateMomentStiffnessDiagramx, and Mx and Mz share
				// CreateMomentStiffnessDiagram. Any other value throws SwitchExpressionException
				// carrying the component.
				CI.Common.Models.ICartesianChartModel modelForImage = data.ComponentId switch
				{
					ConModeler.ConnectionPlugIn.StiffnessChekData.LoadComponent.Nx =>
						CartesianChartModelTool.CreateNormalForceStiffnessDiagram(title, data),
					ConModeler.ConnectionPlugIn.StiffnessChekData.LoadComponent.My =>
						CartesianChartModelTool.CreateMomentStiffnessDiagramx(title, data),
					ConModeler.ConnectionPlugIn.StiffnessChekData.LoadComponent.Mx =>
						CartesianChartModelTool.CreateMomentStiffnessDiagram(title, data),
					ConModeler.ConnectionPlugIn.StiffnessChekData.LoadComponent.Mz =>
						CartesianChartModelTool.CreateMomentStiffnessDiagram(title, data),
					_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(data.ComponentId),
				};

				return cartesianChartRenderer.Render(
					modelForImage,
					image2DSettings.Width,
					image2DSettings.Height,
					image2DSettings.DpiX,
					image2DSettings.DpiY);
			}).Task;

		public System.Threading.Tasks.Task<System.IO.Stream> CreateAndRenderAsync(
			ConModeler.ConnectionPlugIn.AnalysisCheckResData data,
			Providers.IConnectionChecksResourceProvider connectionChecksResourceProvider,
			DTOs.Image2DSettings image2DSettings) =>
			dispatcher.InvokeAsync(() =>
			{
				// The capacity chart gets an empty title. Its labels are looked up by the keys
				// EpsPlate, DesignLoad, DesignResistance and Load, so the text shown depends on
				// the resource provider.
				CI.Common.Models.ICartesianChartModel modelForImage = CartesianChartModelTool.CreateCapacityDiagram(
					string.Empty,
					data,
					connectionChecksResourceProvider.GetString("EpsPlate"),
					connectionChecksResourceProvider.GetString("DesignLoad"),
					connectionChecksResourceProvider.GetString("DesignResistance"),
					connectionChecksResourceProvider.GetString("Load"));

				return cartesianChartRenderer.Render(
					modelForImage,
					image2DSettings.Width,
					image2DSettings.Height,
					image2DSettings.DpiX,
					image2DSettings.DpiY);
			}).Task;
	}
}
