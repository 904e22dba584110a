/*
 * Builds ConnectionCmdException instances with messages from the resource strings; each method
 * only returns the exception, leaving the throw to the caller.
 */
namespace SyneLin.Connections
{
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Connection;
	using SyneLin.Connections.Model;
	using SyneLin.Connections.Properties;

	internal static class ConnectionCmdExceptionHelper
	{
		/// <summary>
		/// Null member names fall back to "1" and "2", so both placeholders are still filled.
		/// </summary>
		public static ConnectionCmdException NotIntersectedBeamsException(IConnectedBeam member1, IConnectedBeam member2)
		{
			return new ConnectionCmdException(string.Format(Resources.CmdErr_NotIntersectedBeams, member1.Name ?? "1", member2.Name ?? "2"));
		}

		/// <summary>
		/// NoInlining keeps this method as its own stack frame, so frame 0 is this method and the
		/// default index 1 is its direct caller; a helper that forwards the call passes a higher
		/// index.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ConnectionCmdException NotImplementedException(int frameIndex = 1)
		{
			var callerMethod = new System.Diagnostics.StackTrace().GetFrame(frameIndex).GetMethod();
			// The message is the internal-error text, a line break, then the caller's declaring
			// type and method name.
			return new ConnectionCmdException($"{Resources.OperationInternalError}\r\n{callerMethod.DeclaringType}.{callerMethod.Name}");
		}

		public static ConnectionCmdException InternalErrorException()
		{
			return new ConnectionCmdException(Resources.OperationInternalError);
		}
	}
}
