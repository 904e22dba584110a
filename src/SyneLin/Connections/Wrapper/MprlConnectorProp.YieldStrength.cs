using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Wrapper
{
	public partial class MprlConnectorProp
	{
		public double fy => ((IMatBoltGrade)m_BoltAssembly.Metric).fy;
	}
}
