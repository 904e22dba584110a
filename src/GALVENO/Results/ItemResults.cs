using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The results read for one selected item: blocks of values with their layout and sections.
	/// </summary>
	public class ItemResults
	{
		public ItemResults(int numVal, TypeResults typeResults)
		{
			NumVal = numVal;
			TypeResults = typeResults;
		}

		public int NumVal { get; }

		public TypeResults TypeResults { get; }

		public List<ResultsStoringInfo> Infos { get; } = new List<ResultsStoringInfo>();

		public List<float> Values { get; } = new List<float>();

		public List<IIdentSection> Sections { get; } = new List<IIdentSection>();

		/// <summary>
		/// Appends a block of values, its layout and its sections.
		/// </summary>
		public void AddResults(ResultsStoringInfo info, float[] values, IList<IIdentSection> sections)
		{
			Infos.Add(info);
			Values.AddRange(values);
			if (sections != null)
				Sections.AddRange(sections);
		}
	}
}
