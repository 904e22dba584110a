using GALVENO.Prestress.TendonDesignerProject;

namespace SyneLin.ConcreteBuilder.Builder
{
	/// <summary>
	/// A position where a section is checked, given by its slice.
	/// </summary>
	internal class CheckPosition
	{
		public ISlicePosition Position { get; set; }
	}
}
