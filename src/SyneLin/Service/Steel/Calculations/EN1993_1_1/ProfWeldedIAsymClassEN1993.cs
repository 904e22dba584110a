/*
 * Classifies an asymmetric welded I-section into EN 1993-1-1 cross-section classes for given
 * internal forces N, My and Mz and a yield strength fy. Initialization must run first. It either
 * sends near-zero forces straight to class 1 or calls CalcClassification, which grades five parts:
 * the web as an internal part and two outstands on each flange. Each part's class goes into
 * PartsClass and its report into a ClassificationCalcData record in CalcData. Edge stresses are
 * built from N/A plus bending terms and passed through ClassificationHelper.AplySigmaFactor
 * against the peak stress found on components 0 and 1. They then feed the limit helpers in
 * LimitsForClassificationEN1993, and the two getters only read what the last Initialization left
 * behind.
 */
using CI;
using CI.Analysis;
using CI.DataModel.BasicTypes;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	/// <summary>
	/// Upper and lower flange widths and thicknesses are read separately, so each flange's pair of
	/// outstands gets its own ratio.
	/// </summary>
	internal class ProfWeldedIAsymClassEN1993 : ICssClassification
	{
		#region Private fields

		/// Проверка классификации сечения для огневого расчета
		private bool fireDesign;

		/// <summary>
		/// Holds one record per graded part in the order web, upper flange with +Mz term, upper
		/// flange with -Mz term, lower flange with +Mz term, lower flange with -Mz term. After a
		/// zero-force Initialization it holds a single default record instead, and before any
		/// Initialization it is null.
		/// </summary>
		private IList<ClassificationCalcData> CalcData { get; set; }

		/// <summary>
		/// Returns the highest class over the five parts; e.g. PartsClass {1, 2, 1, 3, 1} gives 3.
		/// Before any Initialization the array still holds its initial 3s, so the result is 3.
		/// </summary>
		public int GetProfileClassification()
		{
			int maxClassification = 0;
			foreach (int part in PartsClass)
			{
				if (part > maxClassification)
				{
					maxClassification = part;
				}
			}

			return maxClassification;
		}
		/// <summary>
		/// Returns the list built by the last Initialization call, or null if Initialization never
		/// ran.
		/// </summary>
		public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
		{
			return CalcData;
		}

		public void GetReducedSection()
		{
		}

		/// <summary>
		/// Each call replaces CalcData with a new list. When N, My and Mz are all zero within 0.1,
		/// every part becomes class 1 and only one empty record is stored, so readers of CalcData
		/// cannot count on five entries.
		/// </summary>
		public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
		{
			CalcData = new List<ClassificationCalcData>(6);
			this.fireDesign = fireDesign;
			if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
			{
				// PartsClass is reused across calls, so this path overwrites every entry; the full
				// calculation likewise assigns all five indices.
				for (int i = 0; i < PartsClass.Length; i++)
				{
					PartsClass[i] = 1;
				}
				CalcData.Add(new ClassificationCalcData());
				return;
			}
			CalcClassification(forces, css, fy);
			RedSectPrepared = false;
		}

		#endregion

		#region Private

		/// <summary>
		/// Классификация сечения
		/// </summary>
		/// <param name="forces">Внутренние силы на сечении</param>
		/// <param name="css">Класс сечения</param>
		/// <param name="fy">Предел текучести</param>
		private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
		{
			// The code reads components 0, 1 and 2 of css by index, the first two as rectangles
			// whose outlines give the peak stress and the third as the rectangle whose edges
			// locate the flanges.
			CrossSectionWeldedIAsym css_IAsym = css as CrossSectionWeldedIAsym;
			ICssCharacteristics cssCharact = css.CssCharact;
			double height = css_IAsym.WebHeight;
			double width = css_IAsym.WebThickness;
			// Web ratio compared with the class limits; e.g. WebHeight 500 and WebThickness 10
			// give 50.
			double ratio = height / width;
			#region вычисляем напряжения на торцах стенки
			ClassificationCalcData calcData = new ClassificationCalcData();
			calcData.InternalPart = true;
			calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
			calcData.Ratio = ratio;

			// maxSigma and minSigma start at 0 and are passed by ref to both calls, so they
			// collect the extremes over components 0 and 1 together; e.g. extremes 120 and -180
			// give absoluteMaxStrass 180, which scales every stress below.
			double maxSigma = 0;
			double minSigma = 0;
			IPolyLine2D partPoints = css.Components.Items[0].Geometry.Outline;
			ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, partPoints, cssCharact, forces);

			IPolyLine2D partPoints1 = css.Components.Items[1].Geometry.Outline;
			ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, partPoints1, cssCharact, forces);

			//находим наибольший напряжения на краю сечения
			double absoluteMaxStrass = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));

			//находит координаты полки, где проверяемя стенка
			Rectangle2D bottomStrap = css.Components.Items[2].Geometry as Rectangle2D;
			// Upper and lower y of component 2 come from the end of its second outline segment and
			// from its outline start point. Adding the upper flange thickness and subtracting the
			// lower one gives the two outer levels used for the stresses.
			double upperY = bottomStrap.Outline.Segments[1].EndPoint.Y;
			double bottomY = bottomStrap.Outline.StartPoint.Y;

			double topFlangeYWidth = upperY + css_IAsym.UpperFlangeThickness;
			double bottomFlangeYWidth = bottomY - css_IAsym.BottomFlangeThickness;
			//пересчитываем сигму в торцах стенки через ее координаты на сечении
			double localSigmaTop = -1 * forces.My * (topFlangeYWidth - cssCharact.Cgy) / cssCharact.Ix + forces.N / cssCharact.A;
			// Stress at each level is N/A plus the My bending term about the centroid Cgy, which
			// the code divides by Ix. These unscaled values are kept because every flange check
			// adds its Mz term to them and the alpha override tests them.
			double localSigmaBottom = -1 * forces.My * (bottomFlangeYWidth - cssCharact.Cgy) / cssCharact.Ix + forces.N / cssCharact.A;
			#region рассчитываем напряжения с учетом коэффициента киузи
			// Only these scaled values feed psi, the class limits and the F1/F2 report fields of
			// the web.
			double sigmaTop = ClassificationHelper.AplySigmaFactor(localSigmaTop, absoluteMaxStrass, fy);
			double sigmaBottom = ClassificationHelper.AplySigmaFactor(localSigmaBottom, absoluteMaxStrass, fy);
			#endregion
			#region производим расчет стенки при сжатии

			// The three rectangles, with component 2 rebuilt from its Height and Width, go to
			// SectionModulusCalculator.CalculateWpl for its out value. The code treats that value
			// as a depth from the top edge, so subtracting the upper flange thickness leaves the
			// part of that depth inside the web.
			Rectangle2D top = css.Components.Items[0].Geometry as Rectangle2D;
			Rectangle2D bottomRect = css.Components.Items[1].Geometry as Rectangle2D;
			List<Rectangle2D> recs = new List<Rectangle2D>() { top, new Rectangle2D(bottomStrap.Height, bottomStrap.Width, true), bottomRect };
			double area;
			SectionModulusCalculator.CalculateWpl(recs, out area);
			double halfWebHeight = area - css_IAsym.UpperFlangeThickness;
			// For negative My the depth is mirrored to the other side; e.g. total depth 540 and a
			// value of 200 give 340, then 340 − 20 = 320 with a lower flange 20 thick.
			if (forces.My < 0)
			{
				area = css_IAsym.BottomFlangeThickness + css_IAsym.WebHeight + css_IAsym.UpperFlangeThickness - area;
				halfWebHeight = area - css_IAsym.BottomFlangeThickness;
			}
			// Shifts the depth by half the web length that N would bring to fy over the web
			// thickness, with the sign flipped; e.g. N = -47000, thickness 10 and fy 235 add 47000
			// / 2350 / 2 = 10.
			double sigma = -1 * forces.N / (width * fy) / 2;
			halfWebHeight += sigma;
			double load = 0;
			// Alpha is that depth as a fraction of the web height, capped at 1; e.g. 300 over 500
			// gives 0.6, while 520 over 500 gives 1.
			if (halfWebHeight < height)
			{
				load = halfWebHeight / height;
			}
			else
			{
				load = 1;
			}
			// This check uses the signed maximum of the two local stresses, so it also catches the
			// case where neither edge is in tension.
			if (Math.Max(localSigmaTop, localSigmaBottom) < 0.001)
			{
				load = 1;
			}

			calcData.Alpha = load;
			// Psi is recorded for the web whether or not it is in tension. Here and in every
			// flange check, the stresses are passed negated to LimitsForClassificationEN1993.
			calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaTop, -sigmaBottom);
			// A web that IsTension reports as tensioned is class 1 and gets no limits; otherwise
			// GetClassification compares the ratio with the internal-part limits.
			if (ClassificationHelper.IsTension(sigmaTop, sigmaBottom))
			{
				calcData.TensionOnly = true;
				PartsClass[0] = 1;
			}
			else
			{
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForInternalPart(-sigmaTop, -sigmaBottom, load, fy, fireDesign);
				calcData.Class1Limit = limit.Class1Limit;
				calcData.Class2Limit = limit.Class2Limit;
				calcData.Class3Limit = limit.Class3Limit;
				PartsClass[0] = ClassificationHelper.GetClassification(limit, ratio);
			}
			calcData.F1 = sigmaTop;
			calcData.F2 = sigmaBottom;
			calcData.Classification = PartsClass[0];
			#endregion

			#region производим расчет свесов верхней полки
			ClassificationCalcData partСlassification;
			double sigmaFirst;
			double sigmaSecond;
			// Upper outstand length is half the flange width less half the web thickness, divided
			// by the flange thickness. E.g. width 300, web 10 and thickness 15 give (150 − 5) / 15
			// ≈ 9.67, and the same ratio serves both upper outstands.
			double helpHeight = css_IAsym.UpperFlangeWidth / 2 - 0.5 * css_IAsym.WebThickness;
			double helpWidth = css_IAsym.UpperFlangeThickness;
			ratio = helpHeight / helpWidth;

			partСlassification = new ClassificationCalcData();
			partСlassification.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e08");
			partСlassification.Ratio = ratio;
			//в расчет закладываем, что минимальная сигма лежит на одном краю полки а максимальная на другом
			partСlassification.InternalPart = false;
			// The Mz term, which the code divides by Iy, is added to the unscaled top-level
			// stress: sigmaFirst at offset -helpHeight and sigmaSecond at the web face,
			// -WebThickness/2.
			sigmaFirst = forces.Mz * (-helpHeight) / cssCharact.Iy + localSigmaTop;
			sigmaSecond = forces.Mz * (-0.5 * css_IAsym.WebThickness) / cssCharact.Iy + localSigmaTop;

			//применяем коэффициент киузи
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);

			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[1] = 1;
				partСlassification.TensionOnly = true;
			}
			else
			{
				// Alpha is 1 when both moments are within 0.1 of zero or My > 0.001; otherwise it
				// is 1 only if Mz > 0.001. E.g. My = -5 with Mz = 2 gives 1, and My = -5 with Mz =
				// -2 gives 0.
				load = 1;
				if (!(forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1)))
				{
					if (forces.My > 0.001)
					{
						load = 1.0;
					}
					else
					{
						load = 0;
						if (forces.Mz > 0.001)
						{
							load = 1;
						}
					}
				}
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-sigmaSecond, -sigmaFirst, load, fy, fireDesign);
				PartsClass[1] = ClassificationHelper.GetClassification(limit, ratio);


				// Psi, alpha and the limits are written only on this compressed branch; a
				// tension-only outstand leaves them unset.
				partСlassification.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaSecond, -sigmaFirst);
				partСlassification.Alpha = load;
				partСlassification.Class1Limit = limit.Class1Limit;
				partСlassification.Class2Limit = limit.Class2Limit;
				partСlassification.Class3Limit = limit.Class3Limit;

			}
			partСlassification.F1 = sigmaFirst;
			partСlassification.F2 = sigmaSecond;
			partСlassification.Classification = PartsClass[1];

			#endregion

			#region производим расчет свесов верхней полки

			ClassificationCalcData partСlassification1;
			partСlassification1 = new ClassificationCalcData();
			partСlassification1.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e11");
			partСlassification1.Ratio = ratio;
			partСlassification1.InternalPart = false;
			// Same calculation with the sign of the Mz term reversed, so the pair covers both
			// sides of the upper flange for either sign of Mz.
			sigmaFirst = -1 * forces.Mz * (-helpHeight) / cssCharact.Iy + localSigmaTop;
			sigmaSecond = -1 * forces.Mz * (-0.5 * css_IAsym.WebThickness) / cssCharact.Iy + localSigmaTop;

			//применяем коэффициент киузи
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);

			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[2] = 1;
				partСlassification1.TensionOnly = true;
			}
			else
			{
				// Same alpha rule as the first upper outstand, except that the Mz test is Mz <
				// -0.001 to match the reversed term.
				load = 1;
				if (!(forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1)))
				{
					if (forces.My > 0.001)
					{
						load = 1.0;
					}
					else
					{
						load = 0;
						if (forces.Mz < -0.001)
						{
							load = 1;
						}
					}
				}
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-sigmaSecond, -sigmaFirst, load, fy, fireDesign);
				PartsClass[2] = ClassificationHelper.GetClassification(limit, ratio);


				partСlassification1.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaSecond, -sigmaFirst);
				partСlassification1.Alpha = load;
				partСlassification1.Class1Limit = limit.Class1Limit;
				partСlassification1.Class2Limit = limit.Class2Limit;
				partСlassification1.Class3Limit = limit.Class3Limit;

			}
			partСlassification1.F1 = sigmaFirst;
			partСlassification1.F2 = sigmaSecond;
			partСlassification1.Classification = PartsClass[2];

			#endregion

			#region производим расчет свесов нижней полки

			// Lower outstands use the lower flange width and thickness and start from
			// localSigmaBottom instead of the top-level stress.
			helpHeight = css_IAsym.BottomFlangeWidth / 2 - 0.5 * css_IAsym.WebThickness;
			helpWidth = css_IAsym.BottomFlangeThickness;
			ratio = helpHeight / helpWidth;

			ClassificationCalcData partСlassification2;
			partСlassification2 = new ClassificationCalcData();
			partСlassification2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e06");
			partСlassification2.Ratio = ratio;
			partСlassification2.InternalPart = false;

			sigmaFirst = forces.Mz * (-helpHeight) / cssCharact.Iy + localSigmaBottom;
			sigmaSecond = forces.Mz * (-0.5 * css_IAsym.WebThickness) / cssCharact.Iy + localSigmaBottom;

			//применяем коэффициент киузи
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);
			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[3] = 1;
				partСlassification2.TensionOnly = true;
			}
			else
			{
				// For the lower flange the My test is reversed: alpha is 1 when My < -0.001.
				// Otherwise it follows Mz > 0.001 here and Mz < -0.001 in the next outstand.
				load = 1;
				if (!(forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1)))
				{
					if (forces.My < -0.001)
					{
						load = 1;
					}
					else
					{
						load = 0;
						if (forces.Mz > 0.001)
						{
							load = 1.0;
						}
					}
				}
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-sigmaSecond, -sigmaFirst, load, fy, fireDesign);
				PartsClass[3] = ClassificationHelper.GetClassification(limit, ratio);

				partСlassification2.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaSecond, -sigmaFirst);
				partСlassification2.Alpha = load;
				partСlassification2.Class1Limit = limit.Class1Limit;
				partСlassification2.Class2Limit = limit.Class2Limit;
				partСlassification2.Class3Limit = limit.Class3Limit;
			}
			partСlassification2.F1 = sigmaFirst;
			partСlassification2.F2 = sigmaSecond;
			partСlassification2.Classification = PartsClass[3];

			#endregion
			#region производим расчет свесов нижней полки

			ClassificationCalcData partСlassification3;
			partСlassification3 = new ClassificationCalcData();
			partСlassification3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e09");
			partСlassification3.Ratio = ratio;
			partСlassification3.InternalPart = false;
			// Mirror of the previous lower outstand with the Mz term negated.
			sigmaFirst = -1 * forces.Mz * (-helpHeight) / cssCharact.Iy + localSigmaBottom;
			sigmaSecond = -1 * forces.Mz * (-0.5 * css_IAsym.WebThickness) / cssCharact.Iy + localSigmaBottom;

			//применяем коэффициент киузи
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);
			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[4] = 1;
				partСlassification3.TensionOnly = true;
			}
			else
			{
				load = 1;
				if (!(forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1)))
				{
					if (forces.My < -0.001)
					{
						load = 1;
					}
					else
					{
						load = 0;
						if (forces.Mz < -0.001)
						{
							load = 1.0;
						}
					}
				}
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-sigmaSecond, -sigmaFirst, load, fy, fireDesign);
				PartsClass[4] = ClassificationHelper.GetClassification(limit, ratio);

				partСlassification3.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaSecond, -sigmaFirst);
				partСlassification3.Alpha = load;
				partСlassification3.Class1Limit = limit.Class1Limit;
				partСlassification3.Class2Limit = limit.Class2Limit;
				partСlassification3.Class3Limit = limit.Class3Limit;
			}
			partСlassification3.F1 = sigmaFirst;
			partСlassification3.F2 = sigmaSecond;
			partСlassification3.Classification = PartsClass[4];

			#endregion


			// Records are appended only after all five parts are graded, in the order matching
			// PartsClass indices 0 to 4.
			CalcData.Add(calcData);
			CalcData.Add(partСlassification);
			CalcData.Add(partСlassification1);
			CalcData.Add(partСlassification2);
			CalcData.Add(partСlassification3);
			#endregion

		}

		/// <summary>
		/// Готов ли метод к возвращению уменьшенного сечения
		/// </summary>
		private bool RedSectPrepared { get; set; }

		#endregion

		/// <summary>
		/// Class of each part: 0 web, 1 and 2 upper outstands, 3 and 4 lower outstands. It starts
		/// at 3 and is overwritten by every Initialization call.
		/// </summary>
		private int[] PartsClass = new int[5] { 3, 3, 3, 3, 3 };
	}
}
