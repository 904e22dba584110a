using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Editable wrapper over one clipping box: edits go to a working copy, and Commit writes them
	/// into the box.
	/// </summary>
	public class ClippingBoxWr : IDiWrapper
	{
		private readonly ClippingBoxData source;
		private readonly ClippingBoxData edited = new ClippingBoxData();

		public ClippingBoxWr(ClippingBoxData source)
		{
			this.source = source;
			ClippingBoxData.Copy(source, edited);
		}

		public int Id => source.Id;

		public string Name
		{
			get => edited.Name;
			set => edited.Name = value;
		}

		public bool Reverse
		{
			get => edited.Reverse;
			set => edited.Reverse = value;
		}

		public double Front
		{
			get => edited.Front;
			set => edited.Front = value;
		}

		public double Back
		{
			get => edited.Back;
			set => edited.Back = value;
		}

		public void Commit()
		{
			ClippingBoxData.Copy(edited, source);
		}
	}
}
