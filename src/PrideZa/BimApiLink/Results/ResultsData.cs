namespace PrideZa.BimApiLink.Results
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// The internal forces of one object: for each load case, the forces at the sections read.
	/// </summary>
	public class ResultsData<T>
		where T : IIdeaObject
	{
		public ResultsData(T obj, ResultLocalSystemType localSystemType)
		{
			Object = obj;
			LocalSystemType = localSystemType;
		}

		public T Object { get; }

		public ResultLocalSystemType LocalSystemType { get; }

		public Dictionary<Identifier<IIdeaLoadCase>, List<SectionForces>> LoadCases { get; } = new Dictionary<Identifier<IIdeaLoadCase>, List<SectionForces>>();
	}
}
