using System;
using AnalysisModel;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of one 1D element for one result case, as values at positions along the element.</summary>
	[Serializable]
	public class ResultElement1DBase
	{
		private readonly List<ResultElement1DPosition> positions = new List<ResultElement1DPosition>();

		public ResultElement1DBase(IFemElement1D element, int id)
		{
			Element = element;
			Id = id;
		}

		public IFemElement1D Element { get; set; }

		public IFemElement1D Element1D => Element;

		/// <summary>Id of the finite element the results belong to.</summary>
		public int ElementId => Element.Id;

		public int ID => ElementId;

		/// <summary>Id of the member the element belongs to.</summary>
		public int MemberId { get; set; }

		/// <summary>Name of the material of the element (the reinforcement material for bars).</summary>
		public string MaterialName { get; set; }

		/// <summary>Id of the reinforcement (bar or tendon) of the member the element belongs to.</summary>
		public int ReinforcementId { get; set; }

		public int MemberReinforcementId { get => ReinforcementId; set => ReinforcementId = value; }

		/// <summary>Id of the result case (load case, combination or increment) the results belong to.</summary>
		public int Id { get; set; }

		public int Index { get => Id; set => Id = value; }

		public int Increment { get => Id; set => Id = value; }

		public int SolutionIndex { get => Id; set => Id = value; }

		public int Stage { get; set; }

		public int SteelContribution { get; set; }

		/// <summary>Result values at positions along the element, in order from its begin.</summary>
		public IList<ResultElement1DPosition> Positions => positions;

		public IList<ResultElement1DPosition> FromPositions => positions;

		public IList<ResultElement1DPosition> Up => positions;

		public IList<ResultElement1DPosition> ResultPosition => positions;

		public IList<ResultElement1DPosition> ResultPositions => positions;

		public IList<ResultElement1DPosition> GetResultPositions()
		{
			return positions;
		}

		/// <summary>Further named data of the result (e.g. "NodeNumber").</summary>
		public IDictionary<string, object> DataElement { get; } = new Dictionary<string, object>();
	}
}
