/*
 * For solid round and circular hollow sections, rotates the moments and shears into axes aligned
 * with the resultant moment, so all bending lands in My. Other sections are left unchanged.
 */
using CI;
using CI.Analysis;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using System;

namespace SyneLin.Service.Steel.Calculations.Common
{
	internal class CheckHelper
	{
		internal static void RecalculateInternalForces(ICrossSection css, IInternalForce forces)
		{
			double angle = 0.0;
			if ((css.CrossSectionType == CrossSectionType.OneComponentCss && css.Components.Items[0].Geometry is CI.Geometry2D.ShapeO) || css.Components.Items[0].Geometry is CssSteelCircularHollow)
			{
				bool isMyPositive = forces.My > 0.0;
				bool isMzPositive = forces.Mz > 0.0;
				// The 1E-07 floor keeps the quotient finite when My is zero; the sign branches
				// below then place the angle in 0 to 2π.
				double absMz = Math.Max(Math.Abs(forces.Mz), 1E-07);
				double absMy = Math.Max(Math.Abs(forces.My), 1E-07);
				angle = Math.Atan(absMz / absMy);
				if (!isMyPositive && isMzPositive)
				{
					angle = Math.PI - angle;
				}
				if (!isMyPositive && !isMzPositive)
				{
					angle = Math.PI + angle;
				}
				if (isMyPositive && !isMzPositive)
				{
					angle = Math.PI * 2.0 - angle;
				}
			}
			if (angle.IsGreater(0.01, 1E-10))
			{
				// Worked example: My=3 and Mz=4 give angle≈0.927, so my=5 and mz=0. The shears
				// turn through the same angle.
				double mz = (0.0 - forces.My) * Math.Sin(angle) + forces.Mz * Math.Cos(angle);
				double my = forces.My * Math.Cos(angle) + forces.Mz * Math.Sin(angle);
				double qz = (0.0 - forces.Qy) * Math.Sin(angle) + forces.Qz * Math.Cos(angle);
				double qy = forces.Qy * Math.Cos(angle) + forces.Qz * Math.Sin(angle);
				forces.My = my;
				forces.Mz = mz;
				forces.Qy = qy;
				forces.Qz = qz;
			}
		}
	}
}
