using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// The joints found by the joint sorter.
	/// </summary>
	public class SorterResult
	{
		public List<Joint> Joints { get; } = new List<Joint>();
	}
}
