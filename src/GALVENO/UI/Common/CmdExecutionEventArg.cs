/*
 * Defines what is published when a command runs, and the Prism pub-sub event that carries it. Each
 * CmdExecutionEventArg holds the handler, a Start, Finish or InProgress status, and optional
 * progress value and user state. Subscribers receive it through CmdExecutionEvent.
 */
using Prism.Commands;
using Prism.Events;

namespace GALVENO.UI.Common;

public interface ICommandHandler
{
	string GetCmdDescription();
}

public partial class CmdExecutionEventArg
{
	public enum CommandStatus
	{
		Start,
		Finish,
		InProgress
	}

	public ICommandHandler CommandHandler { get; set; }

	public CommandStatus Status { get; set; }

	public double ProgressValue { get; set; }

	public bool IsReportingProgress { get; set; }

	public object UserState { get; set; }

	/// <summary>
	/// Sets only the handler and status. ProgressValue stays 0, IsReportingProgress stays false and
	/// UserState stays null until a caller assigns them.
	/// </summary>
	public CmdExecutionEventArg(ICommandHandler handler, CommandStatus status)
	{
		CommandHandler = handler;
		Status = status;
	}
}
public class CmdExecutionEvent : PubSubEvent<CmdExecutionEventArg>
{
}
