namespace DRDModeler.DRDPlugIn.Design.VM.Reinforcement
{
	/// <summary>How a reinforcement diameter is entered: USE_STRING when it is typed as text; 0 when it is a number.</summary>
	public enum DiameterUseFlag
	{
		USE_STRING = 1,
	}
}
