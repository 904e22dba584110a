namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// A concrete setup to the EN codes, as the design calculations read it. Angles are in radians.
	/// </summary>
	public interface IConcSetupECEN
	{
		/// <summary>Default inclination of the compression strut for shear.</summary>
		double Theta { get; }

		/// <summary>Largest allowed strut inclination.</summary>
		double ThetaMax { get; }

		/// <summary>Smallest allowed strut inclination to 6.2.3(2) of the national annex in use; the arguments are the section quantities an annex may use (zeros when not known).</summary>
		double NA_6_2_3_2_ThetaMin(double value1, double value2, double value3, double value4, double value5, double value6);

		/// <summary>Mean tensile strength of the concrete.</summary>
		double fctm();

		/// <summary>Partial factor of concrete for the combination type.</summary>
		double GammaC(CI.Analysis.CombinationType combinationType);

		ISafetyFactorsEc2 SafetyFactors { get; }

		/// <summary>Limit of the reinforcement strain for the strain at maximum force given.</summary>
		double GetMaximalEpsilonUK(double strainAtMaximumForce);
	}
}
