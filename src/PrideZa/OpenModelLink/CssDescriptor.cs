using System.Windows;
using GALVENO.StructModel.Libraries.CrossSection;

namespace PrideZa.OpenModelLink
{
	/// <summary>
	/// A cross-section written to the connection project: its id there (members name it "#" + id),
	/// the cross-section itself, and its centre of gravity, from which a member whose reference line
	/// is not at the centre of gravity gets its offset.
	/// </summary>
	internal class CssDescriptor
	{
		public CssDescriptor(int ideaId, ICrossSection ideaCss)
		{
			IdeaId = ideaId;
			IdeaCss = ideaCss;
		}

		/// <summary>Id of the cross-section in the connection project.</summary>
		public int IdeaId { get; }

		public ICrossSection IdeaCss { get; }

		/// <summary>The centre of gravity in the plane of the cross-section (its characteristics' Cgx, Cgy).</summary>
		public Point CenterOfGravity => new Point(IdeaCss.CssCharact.Cgx, IdeaCss.CssCharact.Cgy);
	}
}
