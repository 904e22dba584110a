namespace GALVENO.Services.Setup.Concrete
{
	/// <summary>Direction in which the geometric imperfection of a column is applied.</summary>
	public enum ImperfectionDirection
	{
		Automatic,
		InYDirection,
		InZDirection,
		InYZDirection,
		InZYDirection,
	}
}
