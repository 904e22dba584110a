using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A load case of the finite element model: the loads in nodes (forces and moments, read under
	/// several names), surface, gravity and element loads, and initial strains.
	/// </summary>
	[Serializable]
	public class SolverLoadCase : ISolverLoadCase
	{
		public int Id { get; set; }

		public int ID { get { return Id; } set { Id = value; } }

		public string Name { get; set; }

		public CaseType CaseType { get; set; }

		public List<ForceInNode> Forces { get; set; } = new List<ForceInNode>();

		public List<ForceInNode> ForceInNode { get { return Forces; } }

		public List<ForceInNode> ForcesInNode { get { return Forces; } }

		public List<ForceInNode> ForcesInNodes { get { return Forces; } }

		public List<MomentInNode> Moments { get; set; } = new List<MomentInNode>();

		public List<MomentInNode> MomentInNode { get { return Moments; } }

		public List<MomentInNode> MomentsInNode { get { return Moments; } }

		public List<MomentInNode> MomentsInNodes { get { return Moments; } }

		public List<LoadSurface> SurfaceLoads { get; set; } = new List<LoadSurface>();

		public List<LoadGravity> GravityLoads { get; set; } = new List<LoadGravity>();

		public List<IPload1> Pload1s { get; set; } = new List<IPload1>();

		public List<ITload1> Tload1s { get; set; } = new List<ITload1>();

		public List<InitialStrainNode> InitialStrains { get; set; } = new List<InitialStrainNode>();

		/// <summary>Ids of the design load cases this solver case is made of.</summary>
		public List<int> LoadCaseNumbers { get; set; } = new List<int>();

		public SolverLoadCase GetModelObject()
		{
			return this;
		}
	}
}
