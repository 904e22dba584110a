/*
 * Extends SelectOpCmdProp with a settable plate side.
 */
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
	public class PlateWithSideCmdProp : SelectOpCmdProp
	{
		public PlateSideCode PlateSide { get; set; }

		public PlateWithSideCmdProp() : base()
		{ }
	}
}
