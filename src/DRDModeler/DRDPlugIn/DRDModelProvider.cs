using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Gives the detail design model the plug-in's services work on.
	/// </summary>
	public class DRDModelProvider
	{
		/// <summary>The detail design model (a 2D or a 3D model).</summary>
		public IDRModel ModelDR { get; set; }
	}
}
