namespace PrideZa.PropertyGrid.Commands
{
	/// <summary>
	/// A command a control of the property grid invokes with a <typeparamref name="TInput"/>; the
	/// handler registered under the same <see cref="Key"/> answers a <typeparamref name="TOutput"/>.
	/// </summary>
	public class Command<TInput, TOutput>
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
