using System.Collections.Generic;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>The time axis of a concrete member: its time points in order and the time up to which creep is taken.</summary>
	public class TimeAxis
	{
		public double CreepTime { get; set; }

		public List<TimePoint> Times { get; } = new List<TimePoint>();

		/// <summary>Appends a time point and returns it.</summary>
		public TimePoint AddTime(string name, double time, string description, int stage, double age, bool prestressing, bool lastConstructionStage, bool allowCheckInAgeLess3Days, bool fix2DRotation)
		{
			var point = new TimePoint
			{
				Name = name,
				Time = time,
				Description = description,
				Stage = stage,
				Age = age,
				Prestressing = prestressing,
				LastConstructionStage = lastConstructionStage,
				AllowCheckInAgeLess3Days = allowCheckInAgeLess3Days,
				Fix2DRotation = fix2DRotation,
			};
			Times.Add(point);
			return point;
		}
	}
}
