using System.Collections.Generic;
using Autodesk.AdvanceSteel.Modelling;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// The Advance Steel objects of the connection being converted to the open model: its beams and
	/// plates (searched when a notch or cut is matched to its cutting part), the weld points between
	/// beams, and the welds already written to the open model.
	/// </summary>
	internal class ConnectionDescriptor
	{
		public List<Beam> Beams { get; } = new List<Beam>();

		public List<Plate> Plates { get; } = new List<Plate>();

		public List<WeldPoint> WeldPoints { get; } = new List<WeldPoint>();

		public List<WeldPoint> Welds { get; } = new List<WeldPoint>();
	}
}
