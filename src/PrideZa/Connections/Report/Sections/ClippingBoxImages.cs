/*
 * Builds an HTML fragment with one centred image for each clipping box stored in the connection
 * data model. For each dictionary entry it creates clipping-box viewport settings named after the
 * box's Id. It renders an image only when the box's plate can be found in the connection model.
 * Rendering goes through the clipping-box image creator, which stores the picture via the image
 * storage service, and the result is wrapped with the box name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.Report.Services;
using PrideZa.Models.Connection;
using System.Threading;
using System.Threading.Tasks;
using static PrideZa.Connections.PresentationLogic.Dto.StandardViewportSettings;

namespace PrideZa.Connections.Report.Sections;

internal class ClippingBoxImages : IReportSection
{
	private IConnectionDataModel _connectionDataModel;

	private IConnectionModel _basicModel;

	private readonly IClippingBoxImageCreator _clippingBoxImageCreator;

	private readonly IImageStorageService _imageStorageService;

	public ClippingBoxImages(IConnectionDataModel connectionDataModel, IConnectionModel connectionModel, IClippingBoxImageCreator clippingBoxImageCreator, IImageStorageService imageStorageService)
	{
		_connectionDataModel = connectionDataModel;
		_basicModel = connectionModel;
		_clippingBoxImageCreator = clippingBoxImageCreator;
		_imageStorageService = imageStorageService;
	}

	/// <summary>
	/// Images are awaited one at a time, so they are generated in sequence, and the token reaches
	/// every generation call. When the model has no clipping boxes, the loop never runs and an
	/// empty string is returned.
	/// </summary>
	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder output = new StringBuilder();
		foreach (KeyValuePair<int, ClippingBoxData> clippingBox in _connectionDataModel.DataContract.ClippingBox)
		{
			StandardViewportSettings viewportSettings = new StandardViewportSettings(CI.GraphicModel.ViewType.ClippingBox)
			{
				CultureInfo = CultureInfo.InvariantCulture,
				Name = clippingBox.Value.Id.ToString()
			};
			// Boxes whose plate lookup returns null are skipped silently, so they add nothing to
			// the output.
			if (ConModeler.ConnectionPlugIn.Service.Scene3D.AddClippingBox.GetPlateForClippingBox(clippingBox.Value.PlateIdent, _basicModel) != null)
			{
				// The setup uses the dictionary key as the box id, while the viewport name above
				// uses the value's own Id property.
				ConnectionDrawingSetup setup = new ConnectionDrawingSetup
				{
					ActualClippingBoxId = clippingBox.Key,
					IsClippingBox = true,
					SceneAction = eSceneAction.MeshEditor
				};
				string html = await _clippingBoxImageCreator.GenerateAsync(viewportSettings, _imageStorageService, setup, clippingBox.Value, cancellationToken);
				output.Append(ImageHtmlHelper.BuildHtmlOutput(clippingBox.Value.Name, html, TextAlignment.Center));
			}
		}
		return output.ToString();
	}
}
