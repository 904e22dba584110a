using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
	/// <summary>
	/// A load case given to the connection from outside: its forces on the member segments, as
	/// values and as percentages of the member resistance.
	/// </summary>
	public class CalcCaseData
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public ePurpose Purpose { get; set; }

		public List<InternalForceOnSegmentData> ForcesOnSegments { get; set; } = new List<InternalForceOnSegmentData>();

		public List<InternalForceOnSegmentData> ForcesPercentageOnSegments { get; set; }
	}
}
