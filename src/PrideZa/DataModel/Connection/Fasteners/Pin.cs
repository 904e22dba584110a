namespace PrideZa.DataModel.Connection.Fasteners
{
	/// <summary>
	/// Represents a pin.
	/// </summary>
	public record Pin : Entity
	{
	}
}
