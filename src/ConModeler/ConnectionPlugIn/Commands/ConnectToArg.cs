/*
 * Carries a member-connection command's inputs as settable properties: the connected member's ID,
 * the editor view model, its data service and a Unity container.
 */
using SyneLin.Common.Common;

namespace ConModeler.ConnectionPlugIn.Commands
{
	/// <summary>
	/// arguments for member connection
	/// </summary>
	public class ConnectToArg
	{
		public ConnectToArg()
		{
		}

		public int ConnectedMemberID { get; set; }

		public SyneLin.Models.Connection.ConnectionEditorVM MainVM { get; set; }

		public SyneLin.Common.Connection.IConnectionEditorDAL Service { get; set; }

		public Unity.IUnityContainer Container { get; set; }
	}
}
