namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Concrete block check result as the AS report names its columns.
	/// </summary>
	public class ConcreteBlockDataAUS : ConcreteBlockCheckResData
	{
		public double Area1 { get; set; }

		public double Area2 { get; set; }

		public double MaxElementStress { get; set; }

		public double CrtFbAUS { get; set; }
	}
}
