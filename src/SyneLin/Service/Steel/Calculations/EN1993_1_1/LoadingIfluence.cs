namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	/// <summary>
	/// Where a transverse load acts on the section for lateral-torsional buckling (the load height
	/// zg): on the flange it is joined to, at the centre, or on the
	/// free flange.
	/// </summary>
	public enum LoadingIfluence
	{
		JointFlange,
		CenterFlange,
		FreeFlange,
	}
}
