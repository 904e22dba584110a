/*
 * Classifies a welded I-section whose two flanges share one width and thickness into EN 1993-1-1
 * cross-section classes for internal forces N, My, Mz and yield strength fy. Initialization must
 * run first. It either marks near-zero forces as class 1 or calls CalcClassification, which grades
 * the web and four flange outstands into PartsClass and a matching list of ClassificationCalcData
 * records. Edge stresses from N/A and the bending terms are scaled by
 * ClassificationHelper.AplySigmaFactor against the peak stress on components 0 and 1 before
 * LimitsForClassificationEN1993 supplies the limits.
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
	/// All results live in PartsClass and CalcData, which are replaced by each Initialization call.
	/// </summary>
	internal class ProfWeldedIClassEN1993 : ICssClassification
	{
		#region Private fields

		/// Проверка классификации сечения для огневого расчета
		private bool fireDesign;

		/// <summary>
		/// One record per part in the order web, top outstand with +Mz, top outstand with -Mz,
		/// bottom outstand with +Mz, bottom outstand with -Mz. It is a single default record after
		/// zero forces and null before Initialization.
		/// </summary>
		private IList<ClassificationCalcData> CalcData { get; set; }

		/// <summary>
		/// Worst class over the five parts; e.g. {1, 1, 2, 1, 1} gives 2, and an uninitialised
		/// instance gives 3 from the starting array.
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
		/// Returns whatever the last Initialization built, or null before the first call.
		/// </summary>
		public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
		{
			return CalcData;
		}

		public void GetReducedSection()
		{
		}

		/// <summary>
		/// CalcData is replaced on each call. If N, My and Mz are all within 0.1 of zero, all five
		/// classes become 1 and the list holds only one empty record.
		/// </summary>
		public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
		{
			CalcData = new List<ClassificationCalcData>(6);
			this.fireDesign = fireDesign;
			if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
			{
				// PartsClass persists between calls, so every index must be reset here, just as
				// the full calculation sets all five.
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
			// Components 0, 1 and 2 of css are read by index as rectangles: the first two for the
			// peak stress and the third for the flange levels.
			CrossSectionWeldedI cssI = css as CrossSectionWeldedI;
			ICssCharacteristics cssCharact = css.CssCharact;
			double height = cssI.WebHeight;
			double width = cssI.WebThickness;
			// Web ratio, e.g. WebHeight 500 over WebThickness 10 gives 50.
			double ratio = height / width;
			#region вычисляем напряжения на торцах стенки
			ClassificationCalcData calcData = new ClassificationCalcData();
			calcData.InternalPart = true;
			calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
			calcData.Ratio = ratio;

			// Both calls share maxSigma and minSigma by ref starting from 0, so the extremes span
			// components 0 and 1 together; e.g. 90 and -150 give a peak of 150.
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
			// The upper and lower y of component 2, shifted outward by one FlangeThickness each,
			// give the two levels where the stresses are evaluated.
			double upperY = bottomStrap.Outline.Segments[1].EndPoint.Y;
			double bottomY = bottomStrap.Outline.StartPoint.Y;

			double topFlangeYWidth = upperY + cssI.FlangeThickness;
			double bottomFlangeYWidth = bottomY - cssI.FlangeThickness;
			//пересчитываем сигму в торцах стенки через ее координаты на сечении
			double localSigmaTop = -1 * forces.My * (topFlangeYWidth - cssCharact.Cgy) / cssCharact.Ix + forces.N / cssCharact.A;
			// N/A plus the My term about Cgy, with the code dividing by Ix. The unscaled values
			// are kept for the flange checks and the alpha override.
			double localSigmaBottom = -1 * forces.My * (bottomFlangeYWidth - cssCharact.Cgy) / cssCharact.Ix + forces.N / cssCharact.A;
			#region рассчитываем напряжения с учетом коэффициента киузи
			// These scaled stresses drive the web's psi, limits and F1/F2.
			double sigmaTop = ClassificationHelper.AplySigmaFactor(localSigmaTop, absoluteMaxStrass, fy);
			double sigmaBottom = ClassificationHelper.AplySigmaFactor(localSigmaBottom, absoluteMaxStrass, fy);
			#endregion
			#region производим расчет стенки при сжатии
			
			// CalculateWpl receives the three rectangles, with component 2 rebuilt from Height and
			// Width. Its out value is treated as a depth from the top edge, so one FlangeThickness
			// is subtracted to measure it within the web.
			Rectangle2D top = css.Components.Items[0].Geometry as Rectangle2D;
			Rectangle2D bottomRect = css.Components.Items[1].Geometry as Rectangle2D;
			List<Rectangle2D> recs = new List<Rectangle2D>(){ top, new Rectangle2D(bottomStrap.Height, bottomStrap.Width, true), bottomRect };
			double area;
			SectionModulusCalculator.CalculateWpl(recs, out area);
			double halfWebHeight = area - cssI.FlangeThickness;
			// Negative My mirrors the depth across the total section depth; e.g. flanges 15, web
			// 500 and a value of 200 give 530 − 200 = 330, then 315.
			if (forces.My < 0)
			{
				area = 2 * cssI.FlangeThickness + cssI.WebHeight - area;
				halfWebHeight = area - cssI.FlangeThickness;
			}
			// Adds half the web length that N would carry at fy, sign flipped; e.g. N = -94000,
			// thickness 10 and fy 235 add 94000 / 2350 / 2 = 20.
			double sigma = -1 * forces.N / (width * fy) / 2;
			halfWebHeight += sigma;
			// Alpha is the depth over the web height, capped at 1; e.g. 185 over 500 gives 0.37.
			double load = 0;
			if (halfWebHeight < height)
			{
				load = halfWebHeight / height;
			}
			else
			{
				load = 1;
			}
			// When neither edge is in tension, alpha is forced to 1.
			if (Math.Max(localSigmaTop, localSigmaBottom) < 0.001)
			{
				load = 1;
			}

			calcData.Alpha = load;
			// Psi is kept even for a tensioned web. The limit helpers receive the stresses
			// negated, as in all the checks below.
			calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaTop, -sigmaBottom);
			// A tensioned web is class 1 with no limits recorded; otherwise GetClassification
			// grades the ratio against the internal-part limits.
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

			#region расчет полок на изговом
			//отношение стороне к толщине элемента
			height = cssI.FlangeWidth/2 - 0.5 * cssI.WebThickness;
			// Outstand ratio from the web face to the tip; e.g. FlangeWidth 250, web 10 and
			// thickness 12 give (125 − 5) / 12 = 10.
			width = cssI.FlangeThickness;
			ratio = height / width;
			#endregion расчет полок на изгиб
			#region расчет полок на изгиб - верхняя полка, боковые свысы
			ClassificationCalcData partСlassification = new ClassificationCalcData();
			partСlassification.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e08");
			partСlassification.Ratio = ratio;
			partСlassification.InternalPart = false;
			// sigmaFirst is taken at the flange tip, offset -FlangeWidth/2, and sigmaSecond at the
			// web face. Both add the Mz term, which the code divides by Iy, to the unscaled top
			// stress.
			double sigmaFirst = forces.Mz * (-cssI.FlangeWidth / 2) / cssCharact.Iy + localSigmaTop;
			double sigmaSecond = forces.Mz * (-0.5 * cssI.WebThickness) / cssCharact.Iy + localSigmaTop;
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);
			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[1] = 1;		
				partСlassification.TensionOnly = true;
			}
			else
			{
				// Alpha is 1 if both moments are within 0.1 of zero or My > 0.001; otherwise it is
				// 1 only when Mz > 0.001, so My = -3 with Mz = -1 gives 0.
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
				LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-sigmaSecond, -sigmaFirst,load, fy, fireDesign);
				PartsClass[1] = ClassificationHelper.GetClassification(limit, ratio);

				// Psi, alpha and the limits are filled only when the outstand is not in tension.
				partСlassification.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaSecond, -sigmaFirst);
				partСlassification.Alpha = load;
				partСlassification.Class1Limit = limit.Class1Limit;
				partСlassification.Class2Limit = limit.Class2Limit;
				partСlassification.Class3Limit = limit.Class3Limit;
			}
			partСlassification.F1 = sigmaFirst;
			partСlassification.F2 = sigmaSecond;
			partСlassification.Classification = PartsClass[1];
			#endregion расчет полок на изгиб - верхняя полка, боковые свысы
			#region расчет полок на изгиб - верхняя полка, центральный свес
			ClassificationCalcData partСlassification1 = new ClassificationCalcData();
			partСlassification1.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e11");
			partСlassification1.Ratio = ratio;
			partСlassification1.InternalPart = false;
			// Repeats the top outstand with the Mz term negated, covering the other side of the
			// flange.
			sigmaFirst = -1 * forces.Mz * (-cssI.FlangeWidth / 2) / cssCharact.Iy + localSigmaTop;
			sigmaSecond = -1 * forces.Mz * (-0.5 * cssI.WebThickness) / cssCharact.Iy + localSigmaTop;
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);
			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[2] = 1;		
				partСlassification1.TensionOnly = true;
			}
			else
			{
				// Mirrors the rule above with the Mz test as Mz < -0.001.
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
			#endregion расчет полок на изгиб - верхняя полка, центральный свес

			#region расчет полок на изгиб - нижняя полка, боковые свысы
			// Bottom outstands recompute the ratio from the shared flange properties, so it equals
			// the top value, and they start from localSigmaBottom.
			height = cssI.FlangeWidth / 2 - 0.5 * cssI.WebThickness;
			width = cssI.FlangeThickness;
			ratio = height / width;
			ClassificationCalcData partСlassification2 = new ClassificationCalcData();
			partСlassification2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e06");
			partСlassification2.Ratio = ratio;
			partСlassification2.InternalPart = false;
			sigmaFirst = forces.Mz * (-cssI.FlangeWidth / 2) / cssCharact.Iy + localSigmaBottom;
			sigmaSecond = forces.Mz * (-0.5 * cssI.WebThickness) / cssCharact.Iy + localSigmaBottom;
			sigmaFirst = ClassificationHelper.AplySigmaFactor(sigmaFirst, absoluteMaxStrass, fy);
			sigmaSecond = ClassificationHelper.AplySigmaFactor(sigmaSecond, absoluteMaxStrass, fy);
			if (ClassificationHelper.IsTension(sigmaFirst, sigmaSecond))
			{
				PartsClass[3] = 1;		
				partСlassification2.TensionOnly = true;
			}
			else
			{
				load = 1;
				// For the bottom flange alpha is 1 when My < -0.001. Otherwise it is decided by Mz
				// > 0.001 here and by Mz < -0.001 in the last outstand.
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
			#endregion расчет полок на изгиб - нижняя полка, боковые свысы
			#region расчет полок на изгиб - нижняя полка, центральный свес
			ClassificationCalcData partСlassification3 = new ClassificationCalcData();
			partСlassification3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e09");
			partСlassification3.Ratio = ratio;
			partСlassification3.InternalPart = false;
			// Bottom outstand with the Mz term negated.
			sigmaFirst = -1 * forces.Mz * (-cssI.FlangeWidth / 2) / cssCharact.Iy + localSigmaBottom;
			sigmaSecond = -1 * forces.Mz * (-0.5 * cssI.WebThickness) / cssCharact.Iy + localSigmaBottom;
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
			#endregion расчет полок на изгиб - нижняя полка, центральный свес

			// Appended in the same order as PartsClass indices 0 to 4.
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
		/// Class per part, indexed like CalcData; it starts at 3 and every Initialization
		/// overwrites all five.
		/// </summary>
		private int[] PartsClass = new int[] {3, 3, 3, 3, 3};
	}
}
