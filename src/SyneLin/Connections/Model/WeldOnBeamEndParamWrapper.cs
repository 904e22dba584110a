/*
 * Presents a weld parameter set with every value read through from the wrapped weld on each
 * access, except that the weld type exchanges the start-seam and end-seam fillet codes.
 */
using SyneLin.Connections.Data;
using CI.BasicTypes;
using CI.Geometry2D;

namespace SyneLin.Connections.Model
{
	internal class WeldOnBeamEndParamWrapper : IWeldDataParam
	{
		IWeldDataParam originalWeld;

		internal WeldOnBeamEndParamWrapper(IWeldDataParam weld)
		{
			this.originalWeld = weld;
		}

		#region IWeldProperties Members

		public string WeldMaterialName
		{
			get { return this.originalWeld.WeldMaterialName; }
		}
		public double Size
		{
			get { return this.originalWeld.Size; }
		}

		public WeldTypeCode WeldType
		{
			get
			{
				// E.g. a wrapped wcEndSeamFillet reads as wcStartSeamFillet and the reverse; every
				// other code passes through unchanged.
				if (this.originalWeld.WeldType == WeldTypeCode.wcEndSeamFillet)
					return WeldTypeCode.wcStartSeamFillet;
				else if (this.originalWeld.WeldType == WeldTypeCode.wcStartSeamFillet)
					return WeldTypeCode.wcEndSeamFillet;
				else
					return this.originalWeld.WeldType;
			}
		}

		/// <summary>
		/// The code is written to the wrapped weld without the exchange, so setting
		/// wcStartSeamFillet here reads back as wcEndSeamFillet through WeldType.
		/// </summary>
		public void SetWeldType(WeldTypeCode weldTypeCode)
		{
			this.originalWeld.SetWeldType(weldTypeCode);
		}

		double IWeldDataParam.BeginOffset
		{
			get { return this.originalWeld.BeginOffset; }
		}
		double IWeldDataParam.EndOffset
		{
			get { return this.originalWeld.EndOffset; }
		}
		double IWeldDataParam.IntermittentLength
		{
			get { return this.originalWeld.IntermittentLength; }
		}
		double IWeldDataParam.IntermittentGap
		{
			get { return this.originalWeld.IntermittentGap; }
		}

		#endregion
	}
}
