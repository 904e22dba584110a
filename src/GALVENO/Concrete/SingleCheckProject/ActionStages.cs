using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The actions on a staged section along its time axis: tendon stresses, forces in
	/// cross-section components, permanent and prestressing loads, and how they are taken.
	/// </summary>
	public class ActionStages
	{
		public CssEffectType CssEffectType { get; set; }

		public PrestressInputType PrestressInputType { get; set; }

		public InitialDetermination InitialDetermination { get; set; }

		public ReinfInitialType ReinfInitialType { get; set; }

		public IList<InputLoadInComponent> TendonStress { get; } = new List<InputLoadInComponent>();

		public IList<InputLoadInComponent> ConcreteForces { get; } = new List<InputLoadInComponent>();

		public IList<InputLoad> PermanentLoad { get; } = new List<InputLoad>();

		public IList<InputLoad> PrestressLoad { get; } = new List<InputLoad>();
	}
}
