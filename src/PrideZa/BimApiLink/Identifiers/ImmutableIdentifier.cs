namespace PrideZa.BimApiLink.Identifiers
{
	using System.Globalization;
	using PrideZa.BimApi;

	/// <summary>
	/// Identifier whose id is set once, when it is made.
	/// </summary>
	public class ImmutableIdentifier<T> : Identifier<T>
		where T : IIdeaObject
	{
		public ImmutableIdentifier(object id)
		{
			Id = id;
		}

		public object Id { get; }

		public override object GetId()
		{
			return Id;
		}

		public override string GetStringId()
		{
			return System.Convert.ToString(Id, CultureInfo.InvariantCulture);
		}
	}
}
