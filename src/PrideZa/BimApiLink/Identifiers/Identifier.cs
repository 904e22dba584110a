namespace PrideZa.BimApiLink.Identifiers
{
	using System;
	using PrideZa.BimApi;

	/// <summary>
	/// Identifier of an exchange object of type <typeparamref name="T"/>. Two identifiers are equal
	/// when they stand for the same kind of object and have the same id. It is also the token by
	/// which a persistent object is found again on a later import.
	/// </summary>
	public abstract class Identifier<T> : IIdentifier, IIdeaPersistenceToken
		where T : IIdeaObject
	{
		public Type ObjectType => typeof(T);

		public abstract object GetId();

		public abstract string GetStringId();

		public virtual bool Equals(IIdentifier other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return other.ObjectType == ObjectType && other.GetType() == GetType() && Equals(GetId(), other.GetId());
		}

		public override bool Equals(object obj)
		{
			return obj is IIdentifier other && Equals(other);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(ObjectType, GetId());
		}

		public override string ToString()
		{
			return $"{ObjectType.Name}:{GetStringId()}";
		}
	}
}
