/*
 * Wraps DesignSetupData as a UrClientComplex of the Builder client type.
 */
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	public class DesignSetupDataWr : UrClientComplex<DesignSetupData>
	{
		public DesignSetupDataWr() : base(UrClientType.Builder)
		{
		}
	}
}
