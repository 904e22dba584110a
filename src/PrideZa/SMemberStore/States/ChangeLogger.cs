using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.SMemberStore.Tools;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// The changes an action made to the model. A change may be given as a function: it is worked
	/// out only when the changes are read, after the action has been applied.
	/// </summary>
	public class ChangeLogger
	{
		private readonly List<Func<ObjectDiff>> changes = new List<Func<ObjectDiff>>();

		/// <summary>The changes logged, worked out now.</summary>
		public IList<ObjectDiff> CrucialDifferences
		{
			get
			{
				Func<ObjectDiff>[] logged;
				lock (changes) logged = changes.ToArray();
				return logged.Select(x => x()).ToList();
			}
		}

		public void Add(ObjectDiff diff)
		{
			Add(() => diff);
		}

		public void Add(Func<ObjectDiff> diff)
		{
			if (diff == null) throw new ArgumentNullException(nameof(diff));
			lock (changes) changes.Add(diff);
		}
	}
}
