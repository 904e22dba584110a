/*
 * Records the chosen scene view on the setup wrapper, then sends the viewport and wrapper value to
 * the service.
 */
namespace ConModeler.ConnectionPlugIn.Commands
{
	public class FastView
	{
		public FastView()
		{
		}

		public static void Execute(FastViewArg arg)
		{
			arg.MainVM.SetupWrapper.SceneView = arg.View;
			arg.Service.SceneSetView(arg.MainVM.GetViewport(), arg.MainVM.SetupWrapper.GetValue());
		}
	}
}
