namespace DRDModeler.DRDPlugIn.Design.VM.Reinforcement
{
	/// <summary>View model of the reinforcement diameter editor: says how the diameter is entered.</summary>
	public class ReinfDiameterPropertyVM
	{
		public DiameterUseFlag UseFlag { get; set; }
	}
}
