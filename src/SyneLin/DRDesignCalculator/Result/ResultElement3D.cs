using System;
using AnalysisModel;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of a 3D (solid) finite element for one result case, as values at its nodes.</summary>
	[Serializable]
	public class ResultElement3D
	{
		private readonly List<ResultElement3DNode> nodes = new List<ResultElement3DNode>();

		public ResultElement3D(IFemElement3D element, int id)
		{
			Element = element;
			Id = id;
		}

		public IFemElement3D Element { get; set; }

		/// <summary>Id of the result case (load case, combination or increment) the results belong to.</summary>
		public int Id { get; set; }

		public IList<ResultElement3DNode> Nodes => nodes;
	}
}
