using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One load case applied to a connection model, with the internal forces on its segments.
	/// </summary>
	public class ConnectionCalcCase : IConnectionCalcCase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public CalcCaseLoadType CalcCaseType { get; set; }

		public IConnectionModel Model { get; set; }

		public IList<InternalForceOnSegmentData> ForcesOnSegments { get; set; } = new List<InternalForceOnSegmentData>();
	}
}
