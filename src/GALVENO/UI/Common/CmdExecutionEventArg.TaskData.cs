namespace GALVENO.UI.Common
{
	public partial class CmdExecutionEventArg
	{
		/// <summary>Whether the command ran as a task of an outside application (it then reports the task's model code).</summary>
		public bool HasTaskId { get; set; }

		/// <summary>Code of the model the command's task made, passed back to the outside application; null when none.</summary>
		public object ModelCode { get; set; }

		/// <summary>Connection information the command left for the outside application; null when none.</summary>
		public object ConInfo { get; set; }
	}
}
