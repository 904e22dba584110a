using System;

namespace AnalysisModel
{
	/// <summary>
	/// An isotropic linear elastic material of the finite element model: elastic and shear modulus,
	/// Poisson's ratio, density, thermal expansion and strengths (several of them read under more
	/// than one name).
	/// </summary>
	[Serializable]
	public class MaterialIso : ICloneable
	{
		public int Id { get; set; }

		public int id { get { return Id; } set { Id = value; } }

		public int GetId()
		{
			return Id;
		}

		public void SetId(int value)
		{
			Id = value;
		}

		public string Name { get; set; }

		public void SetName(string value)
		{
			Name = value;
		}

		public double E { get; set; }

		public double Elasticity { get { return E; } set { E = value; } }

		public void SetElasticMod(double value)
		{
			E = value;
		}

		public double G { get; set; }

		public void SetShearMod(double value)
		{
			G = value;
		}

		public double Nu { get; set; }

		public double ny { get { return Nu; } set { Nu = value; } }

		public double Poisson { get { return Nu; } set { Nu = value; } }

		public double PoissonRation { get { return Nu; } set { Nu = value; } }

		public void SetPoissonRatio(double value)
		{
			Nu = value;
		}

		public double Density { get; set; }

		public double D { get { return Density; } set { Density = value; } }

		public double UnitMass { get { return Density; } set { Density = value; } }

		public void SetDensity(double value)
		{
			Density = value;
		}

		public double Alpha { get; set; }

		public double alpha { get { return Alpha; } set { Alpha = value; } }

		public double ThermalExpansion { get { return Alpha; } set { Alpha = value; } }

		public void SetThermExp(double value)
		{
			Alpha = value;
		}

		public double Fy { get; set; }

		public double fy { get { return Fy; } set { Fy = value; } }

		public double Fu { get; set; }

		public double fu { get { return Fu; } set { Fu = value; } }

		public double Weight { get; set; }

		public double weight { get { return Weight; } set { Weight = value; } }

		public double Damping { get; set; }

		public double GammaM { get; set; }

		public double DesignMaterialFactor { get; set; }

		public double BuildingMaterialType { get; set; }

		public double Sigma0 { get; set; }

		public double XeqT { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
