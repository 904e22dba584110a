/*
 * Builds connection drawing setup from a gallery item's setup dictionary. Twenty values are read
 * under keys prefixed "DrawingSetup.", and each lookup is given the new object's own value of that
 * property as its third argument. The scene action is then derived from the clipping-box flag
 * rather than read from a key.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Services.Connections.GalleryProvider.Helpers;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories;
public class ConnectionDrawingSetupFactory : IConnectionDrawingSetupFactory
{
	public ConnectionDrawingSetup Create(PictureGalleryItemDomain pictureGallery)
	{
		// The new instance supplies the third argument of every lookup below, so whatever its
		// constructor sets is what each Get call receives alongside the key.
		ConnectionDrawingSetup connectionDrawingSetup = new ConnectionDrawingSetup();
		// Reading Setup from a null pictureGallery throws NullReferenceException on this first
		// lookup.
		connectionDrawingSetup.ActualTaskID = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualTaskID", connectionDrawingSetup.ActualTaskID);
		connectionDrawingSetup.ActualViewType = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualViewType", connectionDrawingSetup.ActualViewType);
		connectionDrawingSetup.AnalysisModelDeformed = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.AnalysisModelDeformed", connectionDrawingSetup.AnalysisModelDeformed);
		connectionDrawingSetup.DisplayLoad = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DisplayLoad", connectionDrawingSetup.DisplayLoad);
		connectionDrawingSetup.DisplayMemberLabel = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DisplayMemberLabel", connectionDrawingSetup.DisplayMemberLabel);
		connectionDrawingSetup.DisplayPlateLabel = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DisplayPlateLabel", connectionDrawingSetup.DisplayPlateLabel);
		connectionDrawingSetup.DrawBeamLCS = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DrawBeamLCS", connectionDrawingSetup.DrawBeamLCS);
		connectionDrawingSetup.PerspectiveProjection = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.PerspectiveProjection", connectionDrawingSetup.PerspectiveProjection);
		connectionDrawingSetup.SceneView = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.SceneView", connectionDrawingSetup.SceneView);
		connectionDrawingSetup.SelectedPresentation = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.SelectedPresentation", connectionDrawingSetup.SelectedPresentation);
		connectionDrawingSetup.Transparency = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.Transparency", connectionDrawingSetup.Transparency);
		connectionDrawingSetup.ActualIdOfLoadEffect = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualIdOfLoadEffect", connectionDrawingSetup.ActualIdOfLoadEffect);
		connectionDrawingSetup.ActualIdLoadCase = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualIdLoadCase", connectionDrawingSetup.ActualIdLoadCase);
		connectionDrawingSetup.ActualIdOfOPCommand = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualIdOfOPCommand", connectionDrawingSetup.ActualIdOfOPCommand);
		connectionDrawingSetup.BoltForces = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.BoltForces", connectionDrawingSetup.BoltForces);
		connectionDrawingSetup.DeformationIncrease = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DeformationIncrease", connectionDrawingSetup.DeformationIncrease);
		connectionDrawingSetup.DrawMesh = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.DrawMesh", connectionDrawingSetup.DrawMesh);
		// IsClippingBox must be read before the SceneAction line below, since that line branches
		// on the value assigned here.
		connectionDrawingSetup.IsClippingBox = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.IsClippingBox", connectionDrawingSetup.IsClippingBox);
		// ActualClippingBoxId is read whatever IsClippingBox holds; the flag only affects
		// SceneAction below.
		connectionDrawingSetup.ActualClippingBoxId = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ActualClippingBoxId", connectionDrawingSetup.ActualClippingBoxId);
		connectionDrawingSetup.ResultNodesElements = SetupItemHelper.Get(pictureGallery.Setup, "DrawingSetup.ResultNodesElements", connectionDrawingSetup.ResultNodesElements);
		// SceneAction has no key of its own. When the clipping-box flag is true it becomes
		// frnTopClippingBox, so a setup holding true under DrawingSetup.IsClippingBox yields
		// frnTopClippingBox. When the flag is false, the value left by the constructor is assigned
		// back unchanged.
		connectionDrawingSetup.SceneAction = (connectionDrawingSetup.IsClippingBox ? eSceneAction.frnTopClippingBox : connectionDrawingSetup.SceneAction);
		return connectionDrawingSetup;
	}
}
