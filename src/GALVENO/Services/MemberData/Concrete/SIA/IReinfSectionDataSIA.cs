namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>Design data of a reinforced section checked to SIA 262.</summary>
	public interface IReinfSectionDataSIA : IReinfSectionData
	{
	}
}
