using GALVENO.StructModel.Structure.FireExposure;

namespace CI.Common.Store
{
	/// <summary>
	/// A store action carrying a fire exposure of a substructure.
	/// </summary>
	public abstract class FireExposureAction
	{
		protected FireExposureAction(IFireExposureInSubStructure fireExposure)
		{
			FireExposure = fireExposure;
		}

		public IFireExposureInSubStructure FireExposure { get; }
	}
}
