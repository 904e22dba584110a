namespace GALVENO.StructModel.Loading
{
	/// <summary>A combination a check is made for.</summary>
	public class CheckCombi
	{
		/// <summary>The combination checked.</summary>
		public CombiDescription Combi { get; set; }
	}
}
