namespace CBFEM2019
{
	using App.Singletons;
	using SyneLin.OpenModel.Connection;

	/// <summary>
	/// Finds the members of a connection that a cutting part stands for: the reference member is the
	/// part that cuts, the cut member is the object it modifies. A member is matched by the model ID
	/// it was exported with.
	/// </summary>
	internal class BeamPredicate
	{
		public CuttingPartInfo Source { get; set; }

		public bool IsReferenceBeam(BeamData beam)
		{
			return this.Source?.CuttingPart != null && beam.OriginalModelId == this.Source.CuttingPart.Identifier.ID.ToString();
		}

		public bool IsCutBeam(BeamData beam)
		{
			return this.Source?.ModifiedObject != null && beam.OriginalModelId == this.Source.ModifiedObject.Identifier.ID.ToString();
		}
	}
}
