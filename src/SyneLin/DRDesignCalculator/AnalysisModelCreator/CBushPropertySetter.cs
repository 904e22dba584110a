using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// Hands out the ids of the elements the analysis model builder creates (bushes, springs, gaps,
	/// rigid links, finite elements) from one sequence and keeps each element under its id.
	/// </summary>
	public class CBushPropertySetter
	{
		private readonly Dictionary<int, object> elements = new Dictionary<int, object>();
		private int lastId;

		/// <summary>The next free id of the sequence.</summary>
		public int NextId()
		{
			return ++lastId;
		}

		public int GetNextId()
		{
			return NextId();
		}

		public int NextElementId()
		{
			return NextId();
		}

		/// <summary>Keeps the element under its id; false when the id already has an element.</summary>
		public bool Register(object element, int id)
		{
			if (elements.ContainsKey(id))
			{
				return false;
			}
			elements.Add(id, element);
			if (id > lastId)
			{
				lastId = id;
			}
			return true;
		}

		public bool RegisterElement(object element, int id)
		{
			return Register(element, id);
		}

		public bool AddElement(object element, int id)
		{
			return Register(element, id);
		}
	}
}
