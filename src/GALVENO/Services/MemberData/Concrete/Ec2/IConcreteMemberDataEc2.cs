using System.Collections.Generic;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Data of a concrete member checked to EN 1992-1-1.</summary>
	public interface IConcreteMemberDataEc2 : IConcreteMemberData
	{
		/// <summary>The exposure classes that apply to the member, e.g. XC3, XD1.</summary>
		IEnumerable<string> ExposureClasses { get; }
	}
}
