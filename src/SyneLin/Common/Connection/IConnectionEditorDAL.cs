using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;

namespace SyneLin.Common.Connection
{
	public interface IConnectionEditorDAL
	{
		/// <summary>
		/// Turns the editor's scene in the viewport to the view the drawing setup asks for (a side,
		/// the axonometric view or a zoom) and applies its projection.
		/// </summary>
		void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup);
	}
}
