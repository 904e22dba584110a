namespace PrideZa.LinkTools
{
	using System;
	using System.Linq;

	/// <summary>
	/// Key of an object of the host model made of the values that tell it apart (for a node its
	/// three coordinates); two keys with the same values are equal.
	/// </summary>
	public sealed class ContextIdObjects : IEquatable<ContextIdObjects>
	{
		private readonly string[] values;

		public ContextIdObjects(params string[] values)
		{
			this.values = values ?? new string[0];
		}

		public bool Equals(ContextIdObjects other)
		{
			return other != null && this.values.SequenceEqual(other.values);
		}

		public override bool Equals(object obj) => this.Equals(obj as ContextIdObjects);

		public override int GetHashCode() => this.ToString().GetHashCode();

		public override string ToString() => string.Join(";", this.values);
	}
}
