using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A load effect acting on the connection: the Ids of its internal forces.
	/// </summary>
	[DataContract]
	public class LoadEffectData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public ePurpose Purpose { get; set; }

		/// <summary>
		/// Ids of the internal forces (InternalForcesData) of the load effect.
		/// </summary>
		[DataMember]
		public List<int> InternalForces { get; set; } = new List<int>();

		/// <summary>
		/// False for a load effect left out of the calculation and the report; true when data
		/// without the flag is read.
		/// </summary>
		[DataMember]
		public bool IsActive { get; set; } = true;

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context) => IsActive = true;

		/// <summary>
		/// A new, empty load effect on every read.
		/// </summary>
		public static LoadEffectData Default => new LoadEffectData { Name = string.Empty, Description = string.Empty };

		/// <summary>
		/// Copies the values of <paramref name="from"/> into <paramref name="to"/>; the list of force
		/// Ids is copied, not shared.
		/// </summary>
		public static void Copy(LoadEffectData from, LoadEffectData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.Description = from.Description;
			to.Purpose = from.Purpose;
			to.IsActive = from.IsActive;
			to.InternalForces = from.InternalForces == null ? new List<int>() : new List<int>(from.InternalForces);
		}

		/// <summary>
		/// The load effect as a calculation case of <paramref name="model"/>: each of its internal
		/// forces (by Id in <paramref name="forces"/>) on the member whose operation id the forces
		/// name, at position 0 for the member's begin and 1 for its end. The reverse of the connection
		/// commands' loading update (PluginCommandParams.UpdateLoading).
		/// </summary>
		public ConnectionCalcCase ToCM(IConnectionModel model, Dictionary<int, InternalForcesData> forces)
		{
			var calcCase = new ConnectionCalcCase { Id = Id, Name = Name, CalcCaseType = CalcCaseLoadType.Load, Model = model };
			foreach (InternalForcesData f in InternalForces.Select(id => forces[id]))
			{
				calcCase.ForcesOnSegments.Add(new InternalForceOnSegmentData
				{
					BeamSegmentId = model.Beams.First(b => b.Value.OperationId == f.BeamId).Key,
					Position = f.IsBegin ? 0 : 1,
					N = f.N,
					Qy = f.Vy,
					Qz = f.Vz,
					Mx = f.Mx,
					My = f.My,
					Mz = f.Mz,
				});
			}

			return calcCase;
		}
	}
}
