namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one PlateCheckLocalDeformation row.
	/// </summary>
	public class PlateCheckLocalDeformationWr : CheckResDataWr<PlateCheckLocalDeformation>
	{
		public PlateCheckLocalDeformationWr(int id, PlateCheckLocalDeformation data) : base(id, data)
		{
		}

		public double Thickness => Data.Thickness;

		public double Csize => Data.Csize;

		public double MaxDeformation => Data.MaxDeformation;

		public double MaxDeformationRatio => Data.MaxDeformationRatio;

		public double LimitDeformation => Data.LimitDeformation;

		public string LoadCase => Data.LoadCase;
	}
}
