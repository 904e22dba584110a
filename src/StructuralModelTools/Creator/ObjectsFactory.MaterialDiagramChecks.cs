/*
 * Checks material curves and temperature-dependent material diagrams, adding warnings to an
 * OpenMessages collection instead of rejecting the input. Every method returns true whatever it
 * finds, so callers learn of problems only from the added messages. CheckMaterialThermalDiagrams
 * runs CheckMaterialDiagram once per temperature curve and passes it an outer message naming that
 * curve's temperature, so each nested warning is wrapped in that outer message. Null input, or a
 * curve with too few points, produces a "not defined" warning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using CI;
using CI.Geometry2D;
using CI.Mathematics;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Object fector for object creation.
	/// </summary>
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Checks a polygon whose X values the code treats as strain and whose Y values as stress,
		/// and emits one warning per failed check. When outerMessage is non-null, each warning is
		/// added as the inner message of a new message copying outerMessage's id, object name,
		/// property name and value; otherwise the warning is added directly.
		/// </summary>
		private bool CheckMaterialDiagram(IPolygon2D diagram, OpenObject openObj, OpenMessages messages, string propertyName, OpenMessage outerMessage)
		{
			if (diagram != null)
			{
				if (diagram.Count > 1)
				{
					// The flag starts true if the first point lies within 1e-8 of the origin, and
					// stays true once any later point does; the "not linear" warning below fires
					// only when no point lies at the origin.
					var isDiagramLinear = diagram[0].X.IsZero(1.0e-8) && diagram[0].Y.IsZero(1.0e-8);
					var isStrainPositive = true;
					var isStressPositive = true;
					for (int i = 1; i < diagram.Count; i++)
					{
						double deltaStrain = diagram[i].X - diagram[i - 1].X;
						if (deltaStrain.IsLesser(0.0, 1.0e-10))
						{
							isStressPositive = false;
						}
						else if (isStrainPositive)
						{
							// Only once isStrainPositive is still set, a forward strain step
							// shorter than 1e-8 clears it; for example, X going from 0.002 to
							// 0.002000005 triggers the warning.
							if (deltaStrain.IsLesser(1.0e-8, 1.0e-10))
							{
								isStrainPositive = false;
							}
						}

						double deltaStress = diagram[i].Y - diagram[i - 1].Y;
						if (isStressPositive)
						{
							// The zero test runs first, so short-circuit evaluation never divides
							// by a zero strain step. A step of 1e-6 in strain with 2e7 in stress
							// gives a slope of 2e13, which is above 1e13 and clears the flag.
							if (deltaStrain.IsZero(1.0e-9) || Math.Abs(deltaStress / deltaStrain).IsGreater(1.0e+13, 1.0e-10))
							{
								isStressPositive = false;
							}
						}

						if (!isDiagramLinear)
						{
							isDiagramLinear = diagram[i].X.IsZero(1.0e-8) && diagram[i].Y.IsZero(1.0e-8);
						}
					}

					if (!isDiagramLinear)
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotLinear, openObj, propertyName);
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					if (!isStrainPositive)
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotPositiveStrain, openObj, propertyName);
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					if (!isStressPositive)
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotPositiveStress, openObj, propertyName, "slope");
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					Rect box = diagram.BoundingBox;
					// Strain must stay within ±1e9; the warning names axis "X" so it can be told
					// apart from the stress check below.
					if (box.Right.IsGreater(1e9, 1e-10) || box.Left.IsLesser(-1e9, 1e-10))
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveValue, openObj, propertyName, "X");
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					box = diagram.BoundingBox;
					// In a WPF Rect, Top is the smallest Y and Bottom the largest, so this
					// requires stress within ±1e9.
					if (box.Bottom.IsGreater(1e9, 1e-10) || box.Top.IsLesser(-1e9, 1e-10))
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveValue, openObj, propertyName, "Y");
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					// material diagram has more than 100 points
					if (diagram.Count > 100)
					{
						var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialDiagramScale, openObj, propertyName);
						if (outerMessage != null)
						{
							messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
						}
						else
						{
							messages.Add(msg);
						}
					}

					return true;
				}
			}

			{
				// Reached for a null diagram or one with fewer than two points; the warning is
				// wrapped in outerMessage the same way as the others.
				var msg = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotDefined, openObj, propertyName);
				if (outerMessage != null)
				{
					messages.Add(ObjectMsg.CreateObjectMsg(outerMessage.Id, outerMessage.OpenObjName, outerMessage.PropertyName, outerMessage.Value, msg));
				}
				else
				{
					messages.Add(msg);
				}
			}

			return true;
		}

		/// <summary>
		/// Each warning is raised at most once and added directly, with no outer message.
		/// limits.Item1 is the upper and limits.Item2 the lower bound for X; tolerance applies only
		/// to the Y-decrease test, which runs only when notDecreasing is true.
		/// </summary>
		private bool CheckMaterialThermalCurvature(IPolygon2D curve, OpenObject openObj, OpenMessages messages, string propertyName, Tuple<double, double> limits, double tolerance, bool notDecreasing, string valueDescr)
		{
			if (curve != null)
			{
				if (curve.Count > 1)
				{
					bool defFound = false;
					bool decrFound = false;
					for (int ind = 1; ind < curve.Count; ind++)
					{
						double deltaStrain = curve[ind].X - curve[ind - 1].X;
						double deltaStress = curve[ind].Y - curve[ind - 1].Y;
						// A backward X step (below zero with tolerance 1e-8) anywhere in the curve
						// sets defFound once.
						if (!defFound && deltaStrain.IsLesser(0.0, 1e-8))
						{
							defFound = true;
						}

						if (notDecreasing)
						{
							if (!decrFound && deltaStress.IsLesser(0.0, tolerance))
							{
								decrFound = true;
							}
						}
					}

					if (defFound)
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotPositiveStrain, openObj, propertyName));
					}

					if (notDecreasing && decrFound)
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMatTempNotDecrease, openObj, propertyName));
					}

					Rect box = curve.BoundingBox;
					if (box.Right.IsGreater(limits.Item1, 1e-10) || box.Left.IsLesser(limits.Item2, 1e-10))
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveValue, openObj, propertyName, valueDescr));
					}

					box = curve.BoundingBox;
					// Y is checked against a fixed 273 to 2000 range, independent of limits.
					if (box.Bottom.IsGreater(2000, 1e-10) || box.Top.IsLesser(273, 1e-10))
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialDiagramRange, openObj, propertyName, "[273-2000]\u00b0C"));
					}

					return true;
				}
			}

			messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotDefined, openObj, propertyName));

			return true;
		}

		/// <summary>
		/// Checks each temperature curve through CheckMaterialDiagram and then checks the sequence
		/// of temperatures itself. It ignores the nested return values, since those are always
		/// true.
		/// </summary>
		private bool CheckMaterialThermalDiagrams(IList<ITemperatureCurve2D> tempDiagram, OpenObject openObj, OpenMessages messages, string propertyName)
		{
			if (tempDiagram != null)
			{
				if (tempDiagram.Count > 0)
				{
					bool nonDecr = false;
					double min = double.MaxValue;
					double max = double.MinValue;
					for (int ind = 0; ind < tempDiagram.Count; ind++)
					{
						if (ind > 0)
						{
							double tempDel = tempDiagram[ind].Temperature - tempDiagram[ind - 1].Temperature;
							// Set when a temperature is lower than the one before it; for
							// temperatures 20, 400, 300, the step 300 − 400 = −100 sets it.
							if (!nonDecr && tempDel.IsLesser(0.0, 1e-8))
							{
								nonDecr = true;
							}
						}

						min = min.Min(tempDiagram[ind].Temperature);
						max = max.Max(tempDiagram[ind].Temperature);
						// Invariant culture keeps the label, such as "[500.5]", the same on every
						// system, and this message becomes the outer message for all warnings on
						// this curve.
						var messageTemp = ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveValue, openObj, propertyName, string.Format(CultureInfo.InvariantCulture, "[{0}]", tempDiagram[ind].Temperature));
						CheckMaterialDiagram(tempDiagram[ind], openObj, messages, propertyName, messageTemp);
					}

					if (nonDecr)
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotPositiveStrain, openObj, propertyName));
					}

					// With temperatures 20, 400, 300, the minimum of 20 is below 273, so the range
					// warning is added.
					if (max.IsGreater(2000, 1e-10) || min.IsLesser(273, 1e-10))
					{
						messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialDiagramRange, openObj, propertyName, "[273-2000]\u00b0C"));
					}

					return true;
				}
			}

			// A null or empty list gets a single "not defined" warning.
			messages.Add(ObjectMsg.CreateObjectMsg(MessageNumber.GR_WrnMaterialCurveNotDefined, openObj, propertyName));

			return true;
		}
	}
}
