namespace GALVENO.StructModel.Structure
{
	/// <summary>A pattern of stirrups: stirrups at a regular distance between X1 and X2.</summary>
	public interface IRebarStirrupPattern : IRebarPatternBase
	{
		/// <summary>Position of the first stirrup.</summary>
		double X1 { get; set; }

		/// <summary>Position of the last stirrup.</summary>
		double X2 { get; set; }

		/// <summary>Distance between two stirrups.</summary>
		double Distance { get; set; }
	}
}
