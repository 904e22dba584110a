/*
 * Converts line loads, temperature loads, temperature curves and cross-section thermal and creep
 * attributes read from an open model into their structural-model counterparts, with one conversion
 * method per object kind. Each method first checks that the target and the source have the
 * expected types, does nothing if either check fails, and otherwise returns true. Both line-load
 * methods resolve their referenced segment or polyline through ConvertLoadOnLineObjectReference
 * and send errors to ideaLogger. Enumerations are copied case by case, so a source value without a
 * matching case leaves the target's current value unchanged.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Linq;
using System.Windows;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using CI.Geometry3D;
using GALVENO.StructModel;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Objects factory
	/// </summary>
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Copies the name, position range, reference data, load type, direction, projection and
		/// both force vectors from the open-model load onto the structural load; returns true
		/// whatever happens.
		/// </summary>
		private bool ConvertLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
			 ReferenceElementMap refMap, OpenMessages messages)
		{
			if (smObj is GALVENO.StructModel.Loading.LoadOnLine smLoad)
			{
				if (openObj is SyneLin.OpenModel.Loading.LoadOnLine openLoad)
				{
					smLoad.Name = openLoad.Name;
					object orLineSM = ConvertLoadOnLineObjectReference(creator, openLoad, "LoadOnLineh000", openLoad.ObjectReference, openModel, refMap, messages);

					// When the reference cannot be resolved, an error is logged and StartPos,
					// EndPos and ReferencedMemberRange are not set, but the remaining properties
					// are still copied below.
					if (orLineSM == null)
					{
						ideaLogger.LogError(string.Format("LoadOnLine_CannotConvert", openLoad.ObjectReference.TypeName, openLoad.ObjectReference.Id), null);
					}
					else
					{
						CI.Geometry3D.IPolyLine3D polyLineRange = null;
						double startRange = 0;
						double endRange = 0;
						// A segment reference gives positions relative to that segment, so they
						// are rescaled to the whole polyline that holds it. Example: segments of
						// length 2, 3 and 5 (total 10), load on the second with StartPos 0.5 and
						// EndPos 1 gives segStart 2 and segLength 3, so start = (2 + 0.5*3)/10 =
						// 0.35 and end = (2 + 3)/10 = 0.5.
						if (orLineSM is CI.Geometry3D.ISegment3D)
						{
							var seg = orLineSM as CI.Geometry3D.ISegment3D;

							var container = creator.StructuralModel.GetContainer<CI.Geometry3D.IPolyLine3D>();
							// Takes the first polyline in the model container that contains this
							// segment instance; if none is found, the range stays null and both
							// positions stay 0.
							polyLineRange = container.FirstOrDefault(p => p.Any(s => s == seg));
							if (polyLineRange != null)
							{
								double polyLineLength = 0;
								double segStart = 0;
								double segLength = 0;
								bool segFound = false;
								for (int idx = 0; idx < polyLineRange.Count; idx++)
								{
									ISegment3D currSeg = polyLineRange[idx];
									double curSegLength = currSeg.GetLength();
									// segFound is set only on the matched segment, so segStart
									// sums the lengths before it, while every segment, including
									// later ones, adds to polyLineLength.
									if (currSeg == seg)
									{
										segLength = curSegLength;
										segFound = true;
									}
									if (!segFound)
									{
										segStart += curSegLength;
									}
									polyLineLength += curSegLength;
								}
								startRange = openLoad.StartPos;
								startRange = (segStart + startRange * segLength) / polyLineLength;
								endRange = openLoad.EndPos;
								endRange = (segStart + endRange * segLength) / polyLineLength;
							}
						}
						else if (orLineSM is CI.Geometry3D.IPolyLine3D)
						{
							polyLineRange = orLineSM as CI.Geometry3D.IPolyLine3D;
							startRange = openLoad.StartPos;
							endRange = openLoad.EndPos;
						}
						// These are assigned even when the reference matched neither case, leaving
						// 0, 0 and a null range.
						smLoad.StartPos = startRange;
						smLoad.EndPos = endRange;
						smLoad.ReferencedMemberRange = polyLineRange;
					}
					smLoad.ObjectReferenceType = openLoad.ObjectReferenceType;
					smLoad.PropertyReference = openLoad.PropertyReference;
					smLoad.Excentricity = openLoad.Excentricity;
					smLoad.ConnectedMembersLoad = openLoad.ConnectedMembersLoad;
					switch (openLoad.LoadType)
					{
						case SyneLin.OpenModel.Loading.LoadType.Force:
							smLoad.LoadType = GALVENO.StructModel.Loading.LoadType.Force;
							break;
						case SyneLin.OpenModel.Loading.LoadType.Moment:
							smLoad.LoadType = GALVENO.StructModel.Loading.LoadType.Moment;
							break;
						default:
							break;
					}

					switch (openLoad.Direction)
					{
						case SyneLin.OpenModel.Loading.LoadDirection.Local:
							smLoad.Direction = GALVENO.StructModel.Loading.LoadDirection.Local;
							break;
						case SyneLin.OpenModel.Loading.LoadDirection.Global:
							smLoad.Direction = GALVENO.StructModel.Loading.LoadDirection.Global;
							break;
						default:
							break;
					}

					switch (openLoad.Projection)
					{
						case SyneLin.OpenModel.Loading.LoadProjection.NotProjected:
							smLoad.Projection = GALVENO.StructModel.Loading.LoadProjection.NotProjected;
							break;
						case SyneLin.OpenModel.Loading.LoadProjection.ProjectionXY:
							smLoad.Projection = GALVENO.StructModel.Loading.LoadProjection.ProjectionXY;
							break;
						default:
							break;
					}

					// F1 and F2 are copied component by component into new LoadImpulse instances
					// rather than shared with the source.
					smLoad.F1 = new GALVENO.StructModel.Loading.LoadImpulse(openLoad.F1.X, openLoad.F1.Y, openLoad.F1.Z);
					smLoad.F2 = new GALVENO.StructModel.Loading.LoadImpulse(openLoad.F2.X, openLoad.F2.Y, openLoad.F2.Z);
				}
			}
			return true;
		}


		/// <summary>
		/// Copies a temperature load on a line; only a segment reference is accepted, while a
		/// polyline reference logs an error and throws NotSupportedException, ending the conversion
		/// instead of returning.
		/// </summary>
		private bool ConvertTemperatureLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
			 ReferenceElementMap refMap, OpenMessages messages)
		{
			if (smObj is GALVENO.StructModel.Loading.TemperatureLoadOnLine smLoad)
			{
				if (openObj is SyneLin.OpenModel.Loading.TemperatureLoadOnLine openLoad)
				{
					smLoad.Name = openLoad.Name;
					object orLineSM = ConvertLoadOnLineObjectReference(creator, openLoad, "LoadOnLineh000", openLoad.ObjectReference, openModel, refMap, messages);

					// An unresolved reference is only logged; direction, curve points, edge data
					// and acting values are still copied.
					if (orLineSM == null)
					{
						ideaLogger.LogError(string.Format("LoadOnLine_CannotConvert", openLoad.ObjectReference.TypeName, openLoad.ObjectReference.Id), null);
					}
					else if (orLineSM is CI.Geometry3D.ISegment3D segment3D)
					{
						smLoad.ObjectReference = segment3D;
						smLoad.PropertyReference = openLoad.PropertyReference;
						smLoad.ConnectedMembersLoad = openLoad.ConnectedMembersLoad;
					}
					else if (orLineSM is CI.Geometry3D.IPolyLine3D)
					{
						ideaLogger.LogError("LoadOnLine_ToMember", null);

						throw new NotSupportedException("LoadOnLineh000-1");
					}

					switch (openLoad.Direction)
					{
						case SyneLin.OpenModel.Loading.TemperatureDirection.X:
							smLoad.Direction = GALVENO.StructModel.Loading.TemperatureDirection.X;
							break;
						case SyneLin.OpenModel.Loading.TemperatureDirection.Y:
							smLoad.Direction = GALVENO.StructModel.Loading.TemperatureDirection.Y;
							break;
						default:
							break;
					}

					// Points are appended to the target's existing Curve2DPoint collection, not
					// replacing its contents.
					foreach (var point2D in openLoad.Curve2dPoint.GetPoints())
					{
						smLoad.Curve2DPoint.Add(new Point(point2D.X, point2D.Y));
					}

					foreach (var t in openLoad.CrossSectionEdgeData)
					{
						// Each edge-data entry becomes a new structural-model object built from
						// its component and size label.
						GALVENO.StructModel.Loading.CrossSectionComponentEdges cse = new GALVENO.StructModel.Loading.CrossSectionComponentEdges(t.Component, t.SizeLabel);
						smLoad.CrossSectionEdgeData.Add(cse);
					}

					smLoad.Acting = openLoad.Acting;
					smLoad.ActingAmbient = openLoad.ActingAmbient;
				}
			}
			return true;
		}


		/// <summary>
		/// Copies the name and appends each point of the open-model temperature curve to the
		/// structural-model curve.
		/// </summary>
		private bool ConvertTemperatureCurve2D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
			 ReferenceElementMap refMap, OpenMessages messages)
		{
			if (smObj is CI.Geometry2D.TemperatureCurve2D smTemperatureCurve)
			{
				if (openObj is SyneLin.OpenModel.Geometry2D.TemperatureCurve2D openTemperatureCurve)
				{
					smTemperatureCurve.Name = openTemperatureCurve.Name;

					foreach (var point2D in openTemperatureCurve.GetPoints())
					{
						smTemperatureCurve.Add(new Point(point2D.X, point2D.Y));
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Builds one thermal data item per source component, with its state and conductivity
		/// limit, and adds it to the target under the component id.
		/// </summary>
		private bool ConvertCssThermalAttribute(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
			  ReferenceElementMap refMap, OpenMessages messages)
		{
			if (smObj is ComponentsThermalAttribute smThermalAttr)
			{
				if (openObj is CrossSectionThermalAttribute openThermal)
				{
					foreach (CrossSectionComponentThermalData t in openThermal.ComponentTemData)
					{
						ComponentThermalDataItem smData = new ComponentThermalDataItem();
						smData.State = t.State;

						// setData and smData refer to the same instance, so the limit set through
						// setData is on the item added below.
						ComponentThermalDataItem setData = smData;
						switch (t.Limit)
						{
							case SyneLin.OpenModel.CrossSection.ThermalConductivityLimit.Lower:
								setData.Limit = GALVENO.StructModel.Libraries.CrossSection.ThermalConductivityLimit.Lower;
								break;
							case SyneLin.OpenModel.CrossSection.ThermalConductivityLimit.Upper:
								setData.Limit = GALVENO.StructModel.Libraries.CrossSection.ThermalConductivityLimit.Upper;
								break;
							default:
								break;
						}

						smThermalAttr.ComponentsData.Add(t.ComponentId, setData);
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Each source creep entry yields one separate item per value in its StateType list, each
		/// added under that state type, and all of them carry the same input types, hatch, state
		/// value and humidity value.
		/// </summary>
		private bool ConvertCssCreepAttribute(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
			  ReferenceElementMap refMap, OpenMessages messages)
		{
			if (smObj is ComponentsCreepCoefficientAttribute smCreepAttr)
			{
				if (openObj is CrossSectionCreepCoefficientAttribute openCreep)
				{
					foreach (CrossSectionCreepCoefficientData t in openCreep.ComponentCcData)
					{
						foreach (int stateType in t.StateType)
						{
							ComponentCreepCoefficientDataItem smData = new ComponentCreepCoefficientDataItem();
							// This switch has no default, so an unmatched value leaves InputType
							// at what the new item was constructed with.
							switch (t.RhExternalType)
							{
								case SyneLin.OpenModel.CrossSection.InputValueType.Constant:
									smData.InputType = GALVENO.StructModel.Libraries.CrossSection.InputValueType.Constant;
									break;
								case SyneLin.OpenModel.CrossSection.InputValueType.Calculated:
									smData.InputType = GALVENO.StructModel.Libraries.CrossSection.InputValueType.Calculated;
									break;

							}

							switch (t.EmodulesValueType)
							{
								case SyneLin.OpenModel.CrossSection.InputValueType.Constant:
									smData.ModulesValueType = GALVENO.StructModel.Libraries.CrossSection.InputValueType.Constant;
									break;
								case SyneLin.OpenModel.CrossSection.InputValueType.Calculated:
									smData.ModulesValueType = GALVENO.StructModel.Libraries.CrossSection.InputValueType.Calculated;
									break;
								default:
									break;
							}

							var stateHatch = t.StateHatch;
							// A hatch is built only when the source hatch exists and has at least
							// one point; otherwise StateHatch keeps its constructed value.
							if (stateHatch != null && stateHatch.GetPoints().Count() > 0)
							{
								CI.Geometry2D.Polygon2D stateHatchPoint2D = new CI.Geometry2D.Polygon2D();
								foreach (var point2D in stateHatch.GetPoints())
								{
									stateHatchPoint2D.Add(new System.Windows.Point(point2D.X, point2D.Y));
								}
								smData.StateHatch = stateHatchPoint2D;
							}

							smData.StateValue = t.StateData;
							smData.RhExternalValue = t.RhExternalData;
							smCreepAttr.ComponentsData.Add(stateType, smData);
						}
					}
				}
			}
			return true;
		}
	}
}
