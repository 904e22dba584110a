using System;

namespace AnalysisModel
{
	/// <summary>The physical type of one-dimensional elements: cross-section area, material, bar diameter.</summary>
	[Serializable]
	public class PhysicalType1DGeneral : ICloneable
	{
		public int Id { get; set; }

		public int ID { get { return Id; } set { Id = value; } }

		public int Index { get { return Id; } set { Id = value; } }

		public int GetId()
		{
			return Id;
		}

		public double Area { get; set; }

		public object CrossSection { get; set; }

		public int MaterialId { get; set; }

		public int Material { get { return MaterialId; } set { MaterialId = value; } }

		/// <summary>Bar diameter.</summary>
		public double Phi { get; set; }

		public double Thickness { get; set; }

		/// <summary>Id of the material nonlinearity the type uses.</summary>
		public int MatNonlinearityID { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
