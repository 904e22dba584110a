using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// Code-independent data of a concrete member: its kind, time axes, column data and beam data
	/// (per direction), and the values creep and the checks read. A code's member data adds its own
	/// column, beam, exposure and setup objects.
	/// </summary>
	public abstract class ConcreteMemberData : IConcreteMemberData
	{
		private readonly List<TimeAxis> timeAxes = new List<TimeAxis>();
		private readonly List<object> columnData = new List<object>();
		private readonly List<object> beamDataZ = new List<object>();
		private readonly List<object> beamDataY = new List<object>();

		protected ConcreteMemberData()
		{
			timeAxes.Add(new TimeAxis());
			columnData.Add(CreateColumnData());
			beamDataZ.Add(CreateBeamData(false));
			beamDataY.Add(CreateBeamData(true));
		}

		public MemberType MemberType { get; set; }

		public TwoWaySlabType TwoWaySlabType { get; set; }

		public double RelativeHumidity { get; set; }

		public InputValue CreepCoeffInfinityValue { get; set; }

		public double CreepCoeffInfinity { get; set; }

		public MemberImportance MemberImportance { get; set; }

		public object ExposureClassesData { get; protected set; }

		public object CalculationSetup { get; protected set; }

		/// <summary>The time axis at the index, or null when there is none.</summary>
		public TimeAxis GetTimeAxis(int index)
		{
			return index >= 0 && index < timeAxes.Count ? timeAxes[index] : null;
		}

		/// <summary>The column data at the index, or null when there is none.</summary>
		public object GetColumnData(int index)
		{
			return index >= 0 && index < columnData.Count ? columnData[index] : null;
		}

		/// <summary>The beam data at the index for bending about y (yDirection) or z, or null when there is none.</summary>
		public object GetBeamData(int index, bool yDirection)
		{
			var list = yDirection ? beamDataY : beamDataZ;
			return index >= 0 && index < list.Count ? list[index] : null;
		}

		protected abstract object CreateColumnData();

		protected abstract object CreateBeamData(bool yDirection);
	}
}
