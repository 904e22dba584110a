namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>The calculation settings of the member design project.</summary>
	public class CalculationSettings
	{
		/// <summary>A copy to edit, so these settings stay as they are.</summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
