namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>An extreme of a checked section: one set of loads checked together.</summary>
	public interface ISectionExtremeBase
	{
		string Description { get; set; }
	}
}
