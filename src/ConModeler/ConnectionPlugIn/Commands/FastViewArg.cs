/*
 * Inputs for FastView.Execute, which reads View, MainVM and Service; MainVM and Service must be
 * set before calling it.
 */
using SyneLin.Common.Common;

namespace ConModeler.ConnectionPlugIn.Commands
{
	public class FastViewArg
	{
		public FastViewArg()
		{
		}

		public eSceneView View { get; set; }

		public SyneLin.Models.Connection.ConnectionEditorVM MainVM { get; set; }

		public SyneLin.Common.Connection.IConnectionEditorDAL Service { get; set; }

		public Unity.IUnityContainer Container { get; set; }
	}
}
