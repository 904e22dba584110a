namespace GALVENO.Services.Setup
{
	/// <summary>
	/// One value of a calculation setup: its Id (the setup's value enumeration as int), the value
	/// it holds now and the default that a restore puts back.
	/// </summary>
	public class SetupValueBase
	{
		public SetupValueBase(int id, object defaultValue)
		{
			Id = id;
			DefaultValue = defaultValue;
			ValueObject = defaultValue;
		}

		public int Id { get; }

		public object DefaultValue { get; }

		public object ValueObject { get; set; }

		/// <summary>Puts the default value back.</summary>
		public void Restore()
		{
			ValueObject = DefaultValue;
		}
	}
}
