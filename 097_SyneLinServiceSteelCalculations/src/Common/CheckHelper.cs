using CI;
using CI.Analysis;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using System;

namespace SyneLin.Service.Steel.Calculations.Common
{
	internal class CheckHelper
	{
		/// <summary>
		/// For round sections, turns the moments and shears onto the direction of the resultant
		/// moment, changing forces in place. Other sections are never changed.
		/// </summary>
		internal static void RecalculateInternalForces(ICrossSection css, IInternalForce forces)
		{
			double num = 0.0;
			if ((css.CrossSectionType == (CrossSectionType)0 && css.Components.Items[0].Geometry is CI.Geometry2D.ShapeO) || css.Components.Items[0].Geometry is CssSteelCircularHollow)
			{
				bool flag = forces.My > 0.0;
				bool flag2 = forces.Mz > 0.0;
				// Clamping both magnitudes to 1E-07 keeps the division finite when My is zero. For
				// example, My = Mz = 0 gives atan(1) = π/4.
				double val = Math.Max(Math.Abs(forces.Mz), 1E-07);
				double val2 = Math.Max(Math.Abs(forces.My), 1E-07);
				num = Math.Atan(val / val2);
				// These branches place the angle in the right quadrant over [0, 2π), using the
				// signs of My and Mz. For example, My < 0 and Mz > 0 gives π - atan(|Mz|/|My|).
				if (!flag && flag2)
				{
					num = Math.PI - num;
				}
				if (!flag && !flag2)
				{
					num = Math.PI + num;
				}
				if (flag && !flag2)
				{
					num = Math.PI * 2.0 - num;
				}
			}
			// Angles of 0.01 rad or less skip the rotation. All four components are computed from
			// the old values before any is written back, because each new value needs the
			// unrotated inputs.
			if (num.IsGreater(0.01, 1E-10))
			{
				double mz = (0.0 - forces.My) * Math.Sin(num) + forces.Mz * Math.Cos(num);
				double my = forces.My * Math.Cos(num) + forces.Mz * Math.Sin(num);
				double qz = (0.0 - forces.Qy) * Math.Sin(num) + forces.Qz * Math.Cos(num);
				double qy = forces.Qy * Math.Cos(num) + forces.Qz * Math.Sin(num);
				forces.My = my;
				forces.Mz = mz;
				forces.Qy = qy;
				forces.Qz = qz;
			}
		}
	}
}
