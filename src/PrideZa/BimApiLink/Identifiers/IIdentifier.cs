namespace PrideZa.BimApiLink.Identifiers
{
	using System;

	/// <summary>
	/// Identifies one exchange object of a host model: the kind of object it stands for and the
	/// host's id of it.
	/// </summary>
	public interface IIdentifier : IEquatable<IIdentifier>
	{
		Type ObjectType { get; }

		object GetId();

		string GetStringId();
	}
}
