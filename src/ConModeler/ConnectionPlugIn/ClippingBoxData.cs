using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A clipping box of the connection scene, set on a plate: its offsets beyond the plate on each
	/// side of the plate's axes and the thickness direction, and whether it is reversed.
	/// </summary>
	[DataContract]
	public class ClippingBoxData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// The plate the box is set on.
		/// </summary>
		[DataMember]
		public SelectOpCmdWithFilterSwitchProp PlateIdent { get; set; }

		[DataMember]
		public double Front { get; set; }

		[DataMember]
		public double Back { get; set; }

		[DataMember]
		public double Left { get; set; }

		[DataMember]
		public double Right { get; set; }

		[DataMember]
		public double Top { get; set; }

		[DataMember]
		public double Bottom { get; set; }

		[DataMember]
		public bool Reverse { get; set; }

		/// <summary>
		/// A new box with no plate and no offsets on every read.
		/// </summary>
		public static ClippingBoxData Default => new ClippingBoxData { Name = string.Empty, PlateIdent = new SelectOpCmdWithFilterSwitchProp() };

		public static void Copy(ClippingBoxData from, ClippingBoxData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.PlateIdent = from.PlateIdent == null ? null : new SelectOpCmdWithFilterSwitchProp { ActualId = from.PlateIdent.ActualId, PartType = from.PlateIdent.PartType };
			to.Front = from.Front;
			to.Back = from.Back;
			to.Left = from.Left;
			to.Right = from.Right;
			to.Top = from.Top;
			to.Bottom = from.Bottom;
			to.Reverse = from.Reverse;
		}
	}
}
