using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;

namespace PrideZa.CADCommon
{
	/// <summary>
	/// The CAD objects picked for one joint: the picked objects, the beams and the plates among
	/// them, and the joint point.
	/// </summary>
	public class SelectionDescriptor
	{
		public List<ObjectId> ObjectIds { get; set; }

		public List<Beam> Beams { get; private set; }

		/// <summary>Ids of the plates and other connection parts (bolts, anchors, welds).</summary>
		public List<ObjectId> Plates { get; private set; }

		public Point3d JointPoint { get; set; }

		/// <summary>Ids of every picked object: the beams' ids, then the plates and other parts.</summary>
		public IEnumerable<ObjectId> AllCadObjectIds => (this.ObjectIds ?? new List<ObjectId>()).Concat(this.Plates ?? new List<ObjectId>());

		/// <summary>Adds the beams; the first call starts the list.</summary>
		public void AddBeams(List<Beam> beams)
		{
			if (this.Beams == null)
			{
				this.Beams = new List<Beam>();
			}

			this.Beams.AddRange(beams);
		}

		/// <summary>Adds the plate ids; the first call starts the list.</summary>
		public void AddPlates(List<ObjectId> plates)
		{
			if (this.Plates == null)
			{
				this.Plates = new List<ObjectId>();
			}

			this.Plates.AddRange(plates);
		}
	}
}
