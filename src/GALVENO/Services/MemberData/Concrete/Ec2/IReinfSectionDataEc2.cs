namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Design data of a reinforced section checked to EN 1992-1-1.</summary>
	public interface IReinfSectionDataEc2 : IReinfSectionData
	{
		/// <summary>The strut angle (degrees) set for the section; false when the project default applies.</summary>
		bool GetStrutAngle(out double degStrutAngle);
	}
}
