using System;

namespace AnalysisModel
{
	/// <summary>A bush element that ties a reinforcement node to the concrete.</summary>
	[Serializable]
	public class ConcreteReinforcementBushElement : AnalysisElemBase, IConcreteReinforcementBushElement
	{
		public int NodeId { get; set; }

		public int FemElem1DNumber { get; set; }

		public int BushId { get; set; }

		public int Cs { get; set; }

		public int Index { get; set; }

		public object Material { get; set; }

		public int GetFemElem1DNumber()
		{
			return FemElem1DNumber;
		}
	}
}
