using System;
using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Commands
{
	/// <summary>The handlers of the commands the controls of a grid invoke, registered by command key.</summary>
	public class DelegateCommandHandler
	{
		private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();

		public void Register<TInput, TOutput>(Command<TInput, TOutput> command, Func<TInput, TOutput> handler)
		{
			this.handlers[command.Key] = handler;
		}

		/// <summary>Registers the handler of a command whose input is a pair, taking the two parts.</summary>
		public void Register<T1, T2>(Command<(T1, T2)> command, Action<T1, T2> handler)
		{
			this.handlers[command.Key] = new Action<(T1, T2)>(input => handler(input.Item1, input.Item2));
		}

		/// <summary>Runs the handler of the command; false when no handler is registered.</summary>
		public bool Invoke<TInput>(Command<TInput> command, TInput input)
		{
			if (!this.handlers.TryGetValue(command.Key, out Delegate handler))
			{
				return false;
			}

			((Action<TInput>)handler)(input);
			return true;
		}

		/// <summary>Runs the handler of the command and hands its answer on; false when no handler is registered.</summary>
		public bool Invoke<TInput, TOutput>(Command<TInput, TOutput> command, TInput input, Action<TOutput> onResult)
		{
			if (!this.handlers.TryGetValue(command.Key, out Delegate handler))
			{
				return false;
			}

			TOutput result = ((Func<TInput, TOutput>)handler)(input);
			onResult?.Invoke(result);
			return true;
		}
	}
}
