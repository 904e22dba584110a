namespace GALVENO.Services.Setup
{
	/// <summary>
	/// One value of a national annex: its Id (the setup's value enumeration as int) and the value
	/// the annex sets for it.
	/// </summary>
	public class NadValueBase
	{
		public NadValueBase(int id)
		{
			Id = id;
		}

		public int Id { get; }

		public object ValueObject { get; set; }
	}
}
