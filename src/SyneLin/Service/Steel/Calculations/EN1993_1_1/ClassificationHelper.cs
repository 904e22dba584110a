using System;
using System.Windows;
using CI.Analysis;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	/// <summary>
	/// Shared steps of the cross-section classification to EN 1993-1-1, 5.5 and Table 5.2: normal
	/// stresses at the part ends, their scaling to the yield strength, the part classes.
	/// Stresses are compression negative: sigma = N/A - My*y/Ix - Mz*x/Iy, with x and y taken from
	/// the centre of gravity.
	/// </summary>
	internal static class ClassificationHelper
	{
		/// <summary>
		/// Scales a stress so that the largest absolute stress of the section reaches fy (the ratio of
		/// the end stresses is what the limits read).
		/// </summary>
		public static double AplySigmaFactor(double sigma, double maxSigma, double fy)
		{
			if (Math.Abs(maxSigma) < 1e-12)
			{
				return 0.0;
			}

			return sigma / Math.Abs(maxSigma) * fy;
		}

		/// <summary>
		/// True when both ends are in tension (at least 1e-6 of scaled stress).
		/// </summary>
		public static bool IsTension(double sigma1, double sigma2)
		{
			return sigma1 >= 1e-6 && sigma2 >= 1e-6;
		}

		/// <summary>
		/// Class of a part from its c/t ratio and the limits of Table 5.2.
		/// </summary>
		public static int GetClassification(LimitsForClassificationEN1993.ClassLimit limit, double ratio)
		{
			if (ratio <= limit.Class1Limit)
			{
				return 1;
			}

			if (ratio <= limit.Class2Limit)
			{
				return 2;
			}

			if (ratio <= limit.Class3Limit)
			{
				return 3;
			}

			return 4;
		}

		/// <summary>
		/// Widens maxSigma and minSigma with the stresses at every vertex of the outline.
		/// </summary>
		public static void GetMaxAndMinSigma(ref double maxSigma, ref double minSigma, IPolyLine2D outline, ICssCharacteristics charact, IInternalForce forces)
		{
			foreach (Point p in Vertices(outline))
			{
				double sigma = forces.N / charact.A - forces.My * (p.Y - charact.Cgy) / charact.Ix - forces.Mz * (p.X - charact.Cgx) / charact.Iy;
				maxSigma = Math.Max(maxSigma, sigma);
				minSigma = Math.Min(minSigma, sigma);
			}
		}

		/// <summary>
		/// As GetMaxAndMinSigma for moments about the geometric axes of an unsymmetric section
		/// (product moment Ixy).
		/// </summary>
		public static void GetMaxAndMinSigmaGCS(ref double maxSigma, ref double minSigma, IPolyLine2D outline, ICssCharacteristics charact, IInternalForce forces)
		{
			foreach (Point p in Vertices(outline))
			{
				double sigma = forces.N / charact.A + BendingStressGCS(p.X - charact.Cgx, p.Y - charact.Cgy, charact, forces);
				maxSigma = Math.Max(maxSigma, sigma);
				minSigma = Math.Min(minSigma, sigma);
			}
		}

		/// <summary>
		/// Bending stress (no axial part) at a point given from the centre of gravity: a compressive
		/// one lowers minCompStress, a tensile one raises maxTensionStress.
		/// </summary>
		public static void CalcSigmaGCS(ref double minCompStress, ref double maxTensionStress, Point point, ICssCharacteristics charact, IInternalForce forces)
		{
			double sigma = BendingStressGCS(point.X, point.Y, charact, forces);
			if (sigma < 0)
			{
				minCompStress = Math.Min(minCompStress, sigma);
			}
			else
			{
				maxTensionStress = Math.Max(maxTensionStress, sigma);
			}
		}

		/// <summary>
		/// Turns the moments about the principal axes of the section (its angle CssCharact.Alpha) into
		/// moments about the geometric axes.
		/// </summary>
		public static IInternalForce CalcGCSForces(ICrossSection css, IInternalForce forcesLCS)
		{
			double a = css.CssCharact.Alpha;
			double cos = Math.Cos(a);
			double sin = Math.Sin(a);
			return new InternalForce(forcesLCS.N, forcesLCS.Qy, forcesLCS.Qz, forcesLCS.Mx,
				forcesLCS.My * cos - forcesLCS.Mz * sin, forcesLCS.My * sin + forcesLCS.Mz * cos);
		}

		/// <summary>
		/// Classifies an internal part (Table 5.2, sheet 1). p1 and p2 are its ends from the centre of
		/// gravity; partDistance is the compressed length under the moment about the axis across the
		/// part ('y' parts run along y and are bent by My, 'x' parts by Mz), shifted by the axial force n
		/// the part carries.
		/// </summary>
		public static int ClasifyInternalPart(ClassificationCalcData calcData, IInternalForce forces, double fy, ICssCharacteristics charact, double length, double thickness, double partDistance, IdaComPoint2D p1, IdaComPoint2D p2, char axis, double maxSigmaAbs, double n, bool fireDesign)
		{
			double ratio = length / thickness;
			double sigma1 = PointStress(p1, charact, forces);
			double sigma2 = PointStress(p2, charact, forces);
			double ksi1 = AplySigmaFactor(sigma1, maxSigmaAbs, fy);
			double ksi2 = AplySigmaFactor(sigma2, maxSigmaAbs, fy);

			double moment = axis == 'y' ? forces.My : forces.Mz;
			double compressed = moment < 0 ? length - partDistance : partDistance;
			compressed += -1.0 * n / (thickness * fy) / 2.0;
			double alpha = compressed < length ? compressed / length : 1.0;
			if (Math.Max(sigma1, sigma2) < 0.001)
			{
				alpha = 1.0;
			}

			calcData.Ratio = ratio;
			calcData.InternalPart = true;
			calcData.Alpha = alpha;
			calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi1, -ksi2);
			int cls;
			if (IsTension(ksi1, ksi2))
			{
				calcData.TensionOnly = true;
				cls = 1;
			}
			else
			{
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForInternalPart(-ksi1, -ksi2, alpha, fy, fireDesign);
				calcData.Class1Limit = limit.Class1Limit;
				calcData.Class2Limit = limit.Class2Limit;
				calcData.Class3Limit = limit.Class3Limit;
				cls = GetClassification(limit, ratio);
			}

			calcData.F1 = ksi1;
			calcData.F2 = ksi2;
			calcData.Classification = cls;
			return cls;
		}

		/// <summary>
		/// Classifies an outstand (Table 5.2, sheet 2): p1 is the root at the support and p2 the free
		/// tip, both from the centre of gravity; alpha is the compressed fraction of the outstand
		/// under the linear stress between them (callers pass no extra axial force n for outstands).
		/// </summary>
		public static int ClasifyOutstandingPart(ClassificationCalcData calcData, IInternalForce forces, double fy, ICssCharacteristics charact, double length, double thickness, double partDistance, IdaComPoint2D p1, IdaComPoint2D p2, char axis, double maxSigmaAbs, double n, bool fireDesign)
		{
			double ratio = length / thickness;
			double sigmaTip = PointStress(p2, charact, forces);
			double sigmaRoot = PointStress(p1, charact, forces);
			double ksiTip = AplySigmaFactor(sigmaTip, maxSigmaAbs, fy);
			double ksiRoot = AplySigmaFactor(sigmaRoot, maxSigmaAbs, fy);

			double alpha;
			if (ksiTip < 0 && ksiRoot < 0)
			{
				alpha = 1.0;
			}
			else if (ksiTip >= 0 && ksiRoot >= 0)
			{
				alpha = 0.0;
			}
			else
			{
				// compressed share of the outstand, from the end in compression to the zero stress
				alpha = Math.Abs(Math.Min(ksiTip, ksiRoot)) / Math.Abs(ksiTip - ksiRoot);
			}

			calcData.Ratio = ratio;
			calcData.InternalPart = false;
			int cls;
			if (IsTension(ksiTip, ksiRoot))
			{
				calcData.TensionOnly = true;
				cls = 1;
			}
			else
			{
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksiRoot, -ksiTip, alpha, fy, fireDesign);
				calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-ksiRoot, -ksiTip);
				calcData.Alpha = alpha;
				calcData.Class1Limit = limit.Class1Limit;
				calcData.Class2Limit = limit.Class2Limit;
				calcData.Class3Limit = limit.Class3Limit;
				cls = GetClassification(limit, ratio);
			}

			calcData.F1 = ksiTip;
			calcData.F2 = ksiRoot;
			calcData.Classification = cls;
			return cls;
		}

		private static double PointStress(IdaComPoint2D p, ICssCharacteristics charact, IInternalForce forces)
		{
			return forces.N / charact.A - forces.My * p.Y / charact.Ix - forces.Mz * p.X / charact.Iy;
		}

		private static double BendingStressGCS(double x, double y, ICssCharacteristics charact, IInternalForce forces)
		{
			double det = charact.Ix * charact.Iy - charact.Ixy * charact.Ixy;
			if (Math.Abs(det) < 1e-30)
			{
				return -forces.My * y / charact.Ix - forces.Mz * x / charact.Iy;
			}

			return -((forces.My * charact.Iy + forces.Mz * charact.Ixy) * y + (forces.Mz * charact.Ix + forces.My * charact.Ixy) * x) / det;
		}

		private static System.Collections.Generic.IEnumerable<Point> Vertices(IPolyLine2D outline)
		{
			yield return outline.StartPoint;
			foreach (ISegment2D segment in outline.Segments)
			{
				yield return segment.EndPoint;
			}
		}
	}
}
