namespace SyneLin.Connections.Template.AdditionalTemplateData
{
	/// <summary>
	/// A clipping box (section) of the connection stored in a template: its bounds and the part it
	/// refers to, as a template path (PlateIdent) and the name of its RequiredPartType.
	/// </summary>
	public class SectionInTemplate
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public double Left { get; set; }

		public double Top { get; set; }

		public double Right { get; set; }

		public double Bottom { get; set; }

		public double Front { get; set; }

		public double Back { get; set; }

		public string PlateIdent { get; set; }

		public string PartType { get; set; }

		public bool Reverse { get; set; }
	}
}
