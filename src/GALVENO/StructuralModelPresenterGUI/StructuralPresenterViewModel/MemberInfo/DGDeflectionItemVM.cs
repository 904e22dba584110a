/*
 * Holds one deflection row's extreme and limit values, exposes them scaled by 1000, and derives a
 * check result from CheckValue and LimitValue.
 */
using GALVENO.Results.Displacements;

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.MemberInfo
{
	public class DGDeflectionItemVM : CI.Common.NotifyPropertyChangedImpl
	{
		public DGDeflectionItemVM()
		{
		}

		public double ExtremDefl { get; set; }

		/// <summary>
		/// Recomputed from ExtremDefl on every read, so 0.012 gives 12.
		/// </summary>
		public double ExtremDeflMM { get { return ExtremDefl * 1000; } }

		public double LimitDefl { get; set; }

		public double LimitDeflMM { get { return LimitDefl * 1000; } }

		public double CheckValue { get; set; }
		
		public double LimitValue { get; set; }

		public GALVENO.Results.Checks.CheckResult CheckRes
		{
			get
			{
				// A zero CheckValue means no check applies; otherwise CheckInfo.IfLeq against
				// LimitValue picks Ok or Fail.
				if (CI.Extension.IsZero(CheckValue))
					return GALVENO.Results.Checks.CheckResult.NotApplicable;
				else if (GALVENO.Results.Checks.CheckInfo.IfLeq(CheckValue, LimitValue))
					return GALVENO.Results.Checks.CheckResult.Ok;
				else
					return GALVENO.Results.Checks.CheckResult.Fail;
			}
		}
	}
}
