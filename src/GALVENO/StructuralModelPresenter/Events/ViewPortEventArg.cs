using System;

namespace GALVENO.StructuralModelPresenter.Events
{
    /// <summary>
    /// Data arguments
    /// </summary>
    class ViewPortEventArg
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="action">Action</param>
		internal ViewPortEventArg(ViewPortAction action)
        {
			// Setter stays internal, so a subscriber in this assembly could change the action seen
			// by later subscribers.
			this.Action = action;
        }

        /// <summary>
        /// Action
        /// </summary>
        internal ViewPortAction Action { get; set; }

        /// <summary>
        /// Action codes
        /// </summary>
        internal enum ViewPortAction
        {
			/// <summary>
			/// Only member so far, so every published ViewPortEventArg carries Initialization;
			/// subscribers filtering on Action should expect this value.
			/// </summary>
			Initialization
        }
    }
}
