using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// One finite element of a result mesh: the indexes of its three or four nodes.
	/// </summary>
	public class FemElement
	{
		public FemElement(params int[] nodes)
		{
			Nodes = new List<int>(nodes);
		}

		public List<int> Nodes { get; set; }
	}
}
