using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;

namespace AnalysisModelCreatorConnection
{
	/// <summary>
	/// Stand-in for the connection engine's analysis model operations (the engine is not part of
	/// this code): every call throws NotSupportedException.
	/// </summary>
	public static class AnalysisModelCreatorOperations
	{
		private const string NoEngine = "The connection engine is not in the repository.";

		public static InternalForceOnSegmentData CalculatePercentage(InternalForceOnSegmentData internalForce, IConnectedBeam beam, ICodeBridge codeBridge)
			=> throw new NotSupportedException(NoEngine);

		public static InternalForceOnSegmentData CalculateForce(InternalForceOnSegmentData internalForce, IConnectedBeam beam, ICodeBridge codeBridge)
			=> throw new NotSupportedException(NoEngine);
	}
}
