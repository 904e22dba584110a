namespace PrideZa.SharedSettings.Models
{
	public class Graphics
	{
		public Colors Colors { get; set; }

		public Scene3d Scene3d { get; set; }
	}
}
