using System;
using System.Collections.Generic;
using System.Windows;

namespace AnalysisModel
{
	/// <summary>A stress-strain diagram of a material: its points (strain, stress).</summary>
	[Serializable]
	public class MaterialDiagram : IMaterialDiagram
	{
		public int Id { get; set; }

		public void SetId(int value)
		{
			Id = value;
		}

		public object Material { get; set; }

		public int GetId()
		{
			return Id;
		}

		public List<Point> Points { get; set; } = new List<Point>();

		public virtual object Clone()
		{
			var copy = (MaterialDiagram)MemberwiseClone();
			copy.Points = new List<Point>(Points);
			return copy;
		}
	}
}
