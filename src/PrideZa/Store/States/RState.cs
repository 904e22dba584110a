using System.Diagnostics;

namespace PrideZa.Store.States
{
	[DebuggerDisplay("{IsConProjectChange}")]
	public class RState
    {
        /// <summary>
        /// if the state of the application has sense for the calculation. CurrentISP ans CurrentCalcISP will not also have sense. 
        /// IsEdited is only really difference between the applications state. 
        /// </summary>
        public bool IsEdited { get; private set; }
        public bool IsCalculated { get; set; }
        /// <summary>  
        /// the state of application is above connection project
        /// And the change in model will not saved in cache without the save operation on connectionProject.
        /// </summary>
        public bool IsConProjectChange { get; set; }

        public RState()
        {
            IsCalculated = false;
            IsEdited = false;
            IsConProjectChange = false;
        }

        /// <summary>
        /// Copies IsCalculated and IsConProjectChange but always starts with IsEdited false.
        /// </summary>
        public RState(RState rS)
        {
            IsCalculated = rS.IsCalculated;
            IsEdited = false;
            IsConProjectChange = rS.IsConProjectChange;
        }

        /// <summary>
        /// IsConProjectChange only ever turns on here: SetEdited(false) leaves it true, so it stays
        /// set until a not-dirty state is taken.
        /// </summary>
        public void SetEdited(bool newVal)
        {
            IsEdited = newVal;
            IsConProjectChange |= IsEdited;
		}

		internal RState GetNotDirtyState()
		{
			// An instance with no connection project change is returned as is, not copied.
			if (!IsConProjectChange)
			{
				return this;
			}

			// there are two independent flags, this is not overwritten fully by the result statement of copy ctor
			// so copy values of this explicitly
			return new RState(this)
			{
				IsEdited = false,
				IsConProjectChange = false,
			};
		}
	}
}
