using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Data the solver gives for a 1D finite element of a reinforcement or tendon in one result case
	/// (the base of the bond and tension-stiffening data).
	/// </summary>
	[Serializable]
	public class DataElement1D
	{
		public DataElement1D(IFemElement1D element)
		{
			Element = element;
		}

		/// <summary>The finite element the data belongs to.</summary>
		public IFemElement1D Element { get; }

		public IFemElement1D Member1D => Element;

		public IFemElement1D Element1D => Element;

		/// <summary>Id of the finite element.</summary>
		public int Id => Element.Id;

		/// <summary>Id of the member (reinforcement or tendon) the element belongs to.</summary>
		public int SetId { get; set; }

		/// <summary>Id of the begin node of the element.</summary>
		public int Node1Id => Element.Node1Id;

		/// <summary>Index of the result case the data belongs to.</summary>
		public int Index { get; set; }
	}
}
