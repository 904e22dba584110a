using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of one 2D element (shell or bond element) for one result case, as values at its nodes.</summary>
	[Serializable]
	public class ResultElement2DBase
	{
		private readonly List<ResultElement2DNode> nodes = new List<ResultElement2DNode>();

		public ResultElement2DBase(int id)
		{
			Id = id;
		}

		/// <summary>Id of the result case (load case, combination or increment) the results belong to.</summary>
		public int Id { get; set; }

		public int Index { get => Id; set => Id = value; }

		public int Increment { get => Id; set => Id = value; }

		public int Stage { get; set; }

		public int SteelContribution { get; set; }

		public IList<ResultElement2DNode> Nodes => nodes;

		public IList<ResultElement2DNode> NodeResults => nodes;

		public IList<ResultElement2DNode> ResultNodes => nodes;

		public IList<ResultElement2DNode> ResultElement2DNodes => nodes;

		public IList<ResultElement2DNode> ValuesByAnalysis => nodes;

		public IList<ResultElement2DNode> GetResultNodes()
		{
			return nodes;
		}

		public IList<ResultElement2DNode> GetAllNodes()
		{
			return nodes;
		}
	}
}
