namespace GALVENO.StructModel.PrivateObject
{
	public enum TypeResults
	{
		Bar,
		Beam,
		DesignBar,
		DesignBeam,
		Strains,
		StressesPl,
		StressesRe,
		StressesTr,
	}
}
