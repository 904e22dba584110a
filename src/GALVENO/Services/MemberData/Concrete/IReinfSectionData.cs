namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>Design data a reinforced section carries: its default shear section and the alternative shear and torsion reinforcement.</summary>
	public interface IReinfSectionData
	{
		/// <summary>Code of the default section for shear (its numeric value is what is stored).</summary>
		int DefaultShearCssCode { get; }

		IAlternativeShearCss GetAlternativeData();

		IAlternativeTorsionCss GetAlternativeTorsionData();
	}
}
