/*
 * Holds a design member together with a cross-section, with value equality: two pairs are equal
 * and hash alike when both components are equal, so pairs can serve as dictionary or set keys.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.CrossSection;

namespace PrideZa.PropertyGrid.Controls
{
	public class DesignMemberCrossSectionPair
	{
		public DesignMemberCrossSectionPair(IDesignMember designMember, ICrossSection crossSection)
		{
			this.DesignMember = designMember;
			this.CrossSection = crossSection;
		}
		public IDesignMember DesignMember { get; }
		public ICrossSection CrossSection { get; }
		/// <summary>
		/// The two-argument Equals calls resolve to static object.Equals, so a null member or
		/// section matches another null instead of throwing.
		/// </summary>
		public override bool Equals(object obj)
			=> obj is DesignMemberCrossSectionPair o && Equals(this.DesignMember, o.DesignMember) && Equals(this.CrossSection, o.CrossSection);

		public override int GetHashCode()
			=> HashCode.Combine(this.DesignMember, this.CrossSection);
	}
}
