/*
 * Runs a solid connection: an ISolidParam argument is handed, with the context and model, to
 * CreateConnectedBeam.
 */
using Singletons;
using SyneLin.Connections.Model;
using System;
using System.Runtime.InteropServices;

namespace SyneLin.Connections.Commands
{
	[Guid("B2A109E7-A932-4EB5-8B4A-1FC884DB24D6")]
	public class SolidCommand : ConnectionCommandBase
	{
		public SolidCommand()
		{
		}

		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			// The bool result is boxed here because ExecuteCommand returns object.
			return RunSolidConnection(context, param, model);
		}

		/// <summary>
		/// Throws when param is null or not an ISolidParam, so it never returns false.
		/// </summary>
		internal static bool RunSolidConnection(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			ISolidParam solidParam = param as ISolidParam;
			if (solidParam == null)
			{
				throw SingletonHolder0965.CreateException(MessageResources.GetString(37313));
			}
			SelfHolder0342.CreateConnectedBeam(context, solidParam, model);
			return true;
		}
	}
}
