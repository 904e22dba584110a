/*
 * Unserialized settings for a scene view: draw flags for bolt forces, mesh, deformed mesh, loads
 * and stiffening member labels, plus presentation and view type, the current load case id and
 * units.
 */
using SyneLin.FEModel3D;

namespace ConModeler.Data
{
	public class SceneSetup
	{
		public bool BoltForces { get; set; }
		public bool DrawDeformedMesh { get; set; }
		public bool DrawMesh { get; set; }
		public bool DrawLoad { get; set; }
		public ScenePresentationType scenePresentationType { get; set; }
		public SceneViewType sceneViewType { get; set; }
		public int ActualIdLoadCase { get; set; }
		public int Units { get; set; }
		public bool DrawStiffeningMemberLabel { get; set; }
	}
}
