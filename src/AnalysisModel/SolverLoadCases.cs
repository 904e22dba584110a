using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModel
{
	/// <summary>The load cases of a finite element model, looked up by their ids.</summary>
	[Serializable]
	public class SolverLoadCases : List<SolverLoadCase>
	{
		/// <summary>Adds a new load case with the given id and name.</summary>
		public void Add(int id, string name)
		{
			Add(new SolverLoadCase { Id = id, Name = name });
		}

		public bool ContainsKey(int id)
		{
			return this.Any(c => c.Id == id);
		}

		public bool TryGetValue(int id, out SolverLoadCase loadCase)
		{
			loadCase = this.FirstOrDefault(c => c.Id == id);
			return loadCase != null;
		}
	}
}
