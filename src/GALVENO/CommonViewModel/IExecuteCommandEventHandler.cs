/*
 * Declares the events raised around handler command execution and around the start and finish of
 * service commands.
 */
using System;
using System.Windows;

namespace GALVENO.CommonViewModel
{
    public interface IExecuteCommandEventHandler
    {
        event EventHandler ExecuteHandlerCommand;
        event EventHandler ExecuteServiceCommand;
        event EventHandler FinishServiceCommand;
    }
}
