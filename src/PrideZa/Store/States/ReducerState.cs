/*
 * Holds RState objects by integer key. ShallowCopy returns this same instance unless some state is
 * both edited and a connection-project change; only then does Clone build a new dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Store.States
{
	public class ReducerState
    {
        public Dictionary<int, RState> States { get; private set; }
        public ReducerState()
        {
            States = new Dictionary<int, RState>();
        }

		public ReducerState ShallowCopy()
		{
            ReducerState newState = this;

			if (States != null)
			{
				if (States.Values.Any(x => x.IsEdited && x.IsConProjectChange))
					newState = Clone();
			}

			return newState;
		}

		public ReducerState Clone()
		{
			ReducerState cloned = new ReducerState();
			if (States != null)
			{
				foreach (var oneState in States)
				{
                    if (oneState.Value.IsEdited)
                    {
						// Edited entries get a copy with IsEdited reset to false, while all other
						// entries are shared by reference.
						cloned.States.Add(oneState.Key, new RState(oneState.Value));
					}
					else
						cloned.States.Add(oneState.Key, oneState.Value);
				}
			}
			return cloned;
		}
	}
}
