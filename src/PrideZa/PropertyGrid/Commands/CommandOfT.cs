namespace PrideZa.PropertyGrid.Commands
{
	/// <summary>
	/// A command a control of the property grid invokes with a <typeparamref name="TInput"/> and no
	/// answer (a callback in the input carries any result back); the handler is registered under the same <see cref="Key"/>.
	/// </summary>
	public class Command<TInput>
	{
		public Command(string key)
		{
			this.Key = key;
		}

		public string Key { get; }

		public override string ToString()
		{
			return this.Key;
		}
	}
}
