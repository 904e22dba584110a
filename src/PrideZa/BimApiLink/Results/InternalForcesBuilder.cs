namespace PrideZa.BimApiLink.Results
{
	using System.Collections;
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Collects the internal forces an importer reads, object by object and load case by load
	/// case, in the order they are first given; it enumerates as the results of those objects.
	/// </summary>
	public class InternalForcesBuilder<T> : IEnumerable<ResultsData<T>>
		where T : IIdeaObject
	{
		private readonly ResultLocalSystemType localSystemType;
		private readonly Dictionary<T, ResultsData<T>> results = new Dictionary<T, ResultsData<T>>();
		private readonly List<ResultsData<T>> order = new List<ResultsData<T>>();

		public InternalForcesBuilder(ResultLocalSystemType localSystemType)
		{
			this.localSystemType = localSystemType;
		}

		/// <summary>The sections of <paramref name="obj"/> under <paramref name="loadCase"/>, to add forces to.</summary>
		public Sections For(T obj, Identifier<IIdeaLoadCase> loadCase)
		{
			if (!results.TryGetValue(obj, out ResultsData<T> data))
			{
				data = new ResultsData<T>(obj, localSystemType);
				results.Add(obj, data);
				order.Add(data);
			}

			if (!data.LoadCases.TryGetValue(loadCase, out List<SectionForces> sections))
			{
				sections = new List<SectionForces>();
				data.LoadCases.Add(loadCase, sections);
			}

			return new Sections(sections);
		}

		public IEnumerator<ResultsData<T>> GetEnumerator()
		{
			return order.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>The forces of one object under one load case.</summary>
		public class Sections
		{
			private readonly List<SectionForces> sections;

			internal Sections(List<SectionForces> sections)
			{
				this.sections = sections;
			}

			public void Add(double position, double n, double vy, double vz, double mx, double my, double mz)
			{
				sections.Add(new SectionForces(position, n, vy, vz, mx, my, mz));
			}
		}
	}
}
